/*
 * Holds one note linked to an entity, folder and case by ID; Date is not nullable, so an unset
 * note date reads as DateTime.MinValue.
 */
using System;

namespace OBROTRA.BusinessObjects.Note {
    public class objKLNote {

        #region "Properties"

        public int IDKLNote { get; set; }
        public int IDEntity { get; set; }
        public int IDKLFolder { get; set; }
        public int IDKLCase { get; set; }
        public DateTime Date { get; set; }
        public string Notes { get; set; }
        public int IDKLQualification { get; set; }

        #endregion

    }
}
