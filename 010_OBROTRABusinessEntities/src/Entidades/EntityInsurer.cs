/*
 * Data holder for an entity's insurer attributes, with active flag, notes, and audit users and
 * dates.
 */
using System;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityInsurer
    {
        public int IDEntity { set; get; }
        public int IDAttributeInsurer { set; get; }
        public bool IsActive { set; get; }
        public string Notes { set; get; }
        public int CreatedByUser { set; get; }
        public int ModifiedByUser { set; get; }
        public DateTime CreateDate { set; get; }
        public DateTime ModifyDate { set; get; }

        /// <summary>
        /// Only IDAttributeInsurer is preset, to -1; every other member keeps its type default.
        /// </summary>
        public EntityInsurer()
        {
            this.IDAttributeInsurer = -1;
        }
    }
}
