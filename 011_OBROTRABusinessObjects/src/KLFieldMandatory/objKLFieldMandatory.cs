/*
 * Records, for each WClass and field, whether that field is mandatory, with an optional setup link
 * and audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.KLFieldMandatory
{
    public class objKLFieldMandatory
    {
        public int IDKLFieldMandatory { get; set; }
        public int IDWClass { get; set; }
        public string KLFieldMandatory { get; set; }
        public string Field { get; set; }
        /// <summary>
        /// IsFieldMandatory is nullable, so each caller must decide how to treat null.
        /// </summary>
        public Nullable<bool> IsFieldMandatory { get; set; }
        public Nullable<int> IDSetup { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
