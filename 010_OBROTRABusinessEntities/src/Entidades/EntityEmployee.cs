/*
 * Carries one employee attribute row for an entity: contract type and dates, references, flags,
 * function and category. It also holds figures such as hourly value and cost, workable hours, work
 * percentage, remuneration, revenue percentage, global cost, and two schedule frequency ids. No
 * code here computes or checks any of these values; they are set and read by callers.
 */
using System;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityEmployee
    {
        public int iIDEntity
        {
            get;
            set;
        }

        public int iIDAttributeEmployee
        {
            get;
            set;
        }

        public int iIDContractType
        {
            get;
            set;
        }

        public string sInternalReference
        {
            get;
            set;
        }

        public string sAccountableReference
        {
            get;
            set;
        }

        public string sSocialSecurityNumber
        {
            get;
            set;
        }

        public bool bIntern
        {
            get;
            set;
        }

        public bool bIsActive
        {
            get;
            set;
        }

        public DateTime dtContractStartDate
        {
            get;
            set;
        }

        public DateTime dtContractFinishDate
        {
            get;
            set;
        }

        public string sNotes
        {
            get;
            set;
        }

        public string sNotesContract
        {
            get;
            set;
        }

        public string sEmployeeFunction
        {
            get;
            set;
        }

        public string sCategory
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
        /// Defaults are -1 for ids and frequencies, false for both flags, DateTime.MinValue for
        /// both contract dates, zero for the decimal amounts and empty strings. The exception is
        /// sInternalReference, which starts null, so readers of that property must handle null.
        /// iIDKLTeamRate, WorkableHours and WorkPercentage are not assigned here and start at 0.
        /// </summary>
        public EntityEmployee()
        {
            iIDEntity = -1;
            iIDAttributeEmployee = -1;
            iIDContractType = -1;

            sInternalReference = null;
            sAccountableReference = string.Empty;
            sSocialSecurityNumber= string.Empty;

            bIntern = false;
            bIsActive = false;

            // DateTime is a value type, so an unset contract date is held as DateTime.MinValue
            // rather than null. Code reading these dates has to compare against that value to
            // detect a missing date.
            dtContractStartDate = DateTime.MinValue;
            dtContractFinishDate = DateTime.MinValue;

            sNotes = string.Empty;
            sNotesContract = string.Empty;
            sEmployeeFunction = string.Empty;
            sCategory = string.Empty;
            dValueHour = decimal.Zero;
            dCostHour = decimal.Zero;
            dRemuneration = decimal.Zero;
            iFrequency = -1;
            dPercRevenue = decimal.Zero;

            GlobalCostIDScheduleFrequency = -1;
            GlobalCost = decimal.Zero;
            WorkableHoursIDScheduleFrequency = -1;
        }
    }
}
