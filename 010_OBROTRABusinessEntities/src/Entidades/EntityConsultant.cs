/*
 * Data holder for a consultant's attributes on an entity: identity, professional name and acronym,
 * flags, type, percentages, hourly value and cost, hours, remuneration, global cost and
 * frequencies. The constructor gives most members explicit starting values.
 */
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityConsultant
    {
        public int iIDEntity { set; get; }
        public int iIDAttributeConsultant { set; get; }
        public string sProfessionalName { set; get; }
        public string sAcronym { set; get; }
        public string sInscriptionNumber { set; get; }
        public bool bBelongToOffice { set; get; }
        public bool bIsActive { set; get; }
        public int iType { set; get; }
        public decimal dCustomersPercentage { set; get; }
        public decimal dFoldersPercentage { set; get; }
        public int iIDKLTeamRate { set; get; }
        public decimal dValueHour { set; get; }
        public decimal dCostHour { set; get; }
        public string sNotes { set; get; }
        public int WorkableHours { set; get; }
        public int WorkPercentage { set; get; }
        public decimal dRemuneration { set; get; }
        public int iFrequency { set; get; }
        public decimal dPercRevenue { set; get; }
        public int GlobalCostIDScheduleFrequency { set; get; }
        public decimal GlobalCost { set; get; }
        public int WorkableHoursIDScheduleFrequency { set; get; }

        /// <summary>
        /// Identifier and frequency members start at -1 rather than 0, strings start empty rather
        /// than null, and amounts start at 0. iIDKLTeamRate, WorkableHours and WorkPercentage are
        /// not set here and stay 0.
        /// </summary>
        public EntityConsultant()
        {
            this.iIDEntity = -1;
            this.iIDAttributeConsultant = -1;
            this.sProfessionalName = string.Empty;
            this.sAcronym = string.Empty;
            this.sInscriptionNumber = string.Empty;
            this.bBelongToOffice = false;
            this.bIsActive = false;
            // For an int-backed enum, GetHashCode returns the member's underlying integer, so
            // iType starts as the Advogado value.
            this.iType = EnumEntityJuristType.Advogado.GetHashCode();
            this.dCustomersPercentage = 0;
            this.dFoldersPercentage = 0;
            this.dValueHour = 0;
            this.dCostHour = 0;
            this.sNotes = string.Empty;
            this.dRemuneration = 0;
            this.iFrequency = -1;
            this.dPercRevenue = 0;
            this.GlobalCostIDScheduleFrequency = -1;
            this.GlobalCost = 0;
            this.WorkableHoursIDScheduleFrequency = -1;
        }
    }
}
