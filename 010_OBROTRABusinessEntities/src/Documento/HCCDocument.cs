/*
 * Plain data holder for one HCC document record: entry number and date, status, case link, several
 * dates, cause, parent link, notes and a value, plus patient and responsible string lists.
 * DateTime properties that are never set hold DateTime.MinValue, and integers that are never set
 * hold 0.
 */
using System;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Documento
{
    public class HCCDocument
    {
        public int IDHCCDocument { set; get; }

        public int EnterNumber { set; get; }
        public DateTime EnterDate { set; get; }
        public int IDWObjectStatus { set; get; }

        //mapeamento de campo
        public int IDKLCase { set; get; }
        public DateTime Date { set; get; }

        public DateTime AssistenceDate{ set; get; }
        public DateTime EndAssistenceDate { set; get; }

        public DateTime PrescriptionDate { set; get; }
        public DateTime CancelDate { set; get; }
        public string AssistenceCause{ set; get; }
        public int IDParent { set; get; }
        public string Notes { set; get; }
        public decimal Value { set; get; }
        
        public List<string> Patient { set; get; }
        public List<string> Responsible { set; get; }

        /// <summary>
        /// Creates both lists empty, so callers can add to Patient and Responsible without null
        /// checks.
        /// </summary>
        public HCCDocument()
        {
            Patient = new List<string>();
            Responsible = new List<string>();
        }
    }
}
