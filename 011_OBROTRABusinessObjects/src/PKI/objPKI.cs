/*
 * Describes one PKI: its name, SQL text, formula and display settings, plus filter switches.
 * AllowYear, AllowCustomer, AllowTeamMember and AllowMonth each pair with a same-named value
 * property (Year, Customer, TeamMember, Month), while AllowFolder has no value property in this
 * class. No logic here reads the switches or values.
 */
using OBROTRA.Util;

using OBROTRA.Util.Enums;


namespace OBROTRA.BusinessObjects.PKI {
    public class objPKI {
        #region "Properties"

        public int IDPKI { get; set; }
        public string Name { get; set; }
        public string SQL { get; set; }
        public bool AllowYear { get; set; }
        public bool AllowCustomer { get; set; }
        public bool AllowTeamMember { get; set; }
        public bool AllowFolder { get; set; }
        public bool AllowMonth { get; set; }
        public int Year { get; set; }
        public int Customer { get; set; }
        public int TeamMember { get; set; }
        public int Month { get; set; }
        public bool SwapRowsAndColumns { get; set; }
        public string Formula { get; set; }
        public string FormulaDescription { get; set; }
        public string DefaultChart { get; set; }
        public string FormatString { get; set; }

        #endregion

    }
}
