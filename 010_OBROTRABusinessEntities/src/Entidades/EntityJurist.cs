/*
 * Describes a jurist attribute row for an entity: professional name, acronym, inscription number,
 * whether the jurist belongs to the office and is active, and a type code. It also holds customer
 * and folder percentages, hourly value and cost, remuneration figures and a list of
 * EntityJuristObjectives. The cost and hours properties share their names and types with those of
 * EntityEmployee.
 */
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityJurist
    {
        public int iIDEntity
        {
            get;
            set;
        }

        public int iIDAttributeJurist
        {
            get;
            set;
        }

        public string sProfessionalName
        {
            get;
            set;
        }

        public string sAcronym
        {
            get;
            set;
        }

        public string sInscriptionNumber
        {
            get;
            set;
        }

        public bool bBelongToOffice
        {
            get;
            set;
        }

        public bool bIsActive
        {
            get;
            set;
        }

        public int iType
        {
            get;
            set;
        }

        public decimal dCustomersPercentage
        {
            get;
            set;
        }

        public decimal dFoldersPercentage
        {
            get;
            set;
        }

        public int iIDKLTeamRate
        {
            get;
            set;
        }

        public decimal dValueHour
        {
            get;
            set;
        }

        public decimal dCostHour
        {
            get;
            set;
        }

        public string sNotes
        {
            get;
            set;
        }

        public int WorkableHours
        {
            get;
            set;
        }

        public int WorkPercentage
        {
            get;
            set;
        }

        public decimal dRemuneration
        {
            get;
            set;
        }

        public int iFrequency
        {
            get;
            set;
        }

        public decimal dPercRevenue
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as an empty list in the constructor, so callers can add objectives without
        /// creating the list first.
        /// </summary>
        public List<EntityJuristObjectives> EntityJuristObjectives
        {
            get;
            set;
        }

        public int GlobalCostIDScheduleFrequency
        {
            get;
            set;
        }

        public decimal GlobalCost
        {
            get;
            set;
        }

        public int WorkableHoursIDScheduleFrequency
        {
            get;
            set;
        }
 
        /// <summary>
        /// Defaults are -1 for the ids, iType, iFrequency and both schedule frequency ids, false
        /// for both flags, zero for the amounts and percentages, and empty strings. iIDKLTeamRate,
        /// WorkableHours and WorkPercentage are not assigned here and stay 0.
        /// </summary>
        public EntityJurist()
        {
            iIDEntity = -1;
            iIDAttributeJurist = -1;
            sProfessionalName = string.Empty;
            sAcronym = string.Empty;
            sInscriptionNumber = string.Empty;
            bBelongToOffice = false;
            bIsActive = false;
            iType = -1;
            dCustomersPercentage = decimal.Zero;
            dFoldersPercentage = decimal.Zero;
            dValueHour = decimal.Zero;
            dCostHour = decimal.Zero;
            sNotes = string.Empty;
            dRemuneration = decimal.Zero;
            iFrequency = -1;
            dPercRevenue = decimal.Zero;
            EntityJuristObjectives = new List<EntityJuristObjectives>();

            GlobalCostIDScheduleFrequency = -1;
            GlobalCost = decimal.Zero;
            WorkableHoursIDScheduleFrequency = -1;
        }
    }
}
