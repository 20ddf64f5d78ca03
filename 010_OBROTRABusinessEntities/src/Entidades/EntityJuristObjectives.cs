/*
 * Plain data holder for an entity's objectives per Year and frequency: hours produced and billed,
 * minimum billing, audit users and dates, and an OperationDB integer. There is no constructor, so
 * every member starts at its type default, including 0 for each identifier.
 */
using System;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityJuristObjectives
    {
        public int IDAttributeJuristObjectives { set; get; }
        public int IDEntity { set; get; }
        public int IDFrequency { set; get; }
        public int Year { set; get; }
        public decimal HoursProduced { set; get; }
        public decimal HoursBilled { set; get; }
        public decimal BillingMin { set; get; }
        public int CreatedByUser { set; get; }
        public int ModifiedByUser { set; get; }
        public DateTime CreateDate { set; get; }
        public DateTime ModifyDate { set; get; }
        public int OperationDB { set; get; }
    }
}
