using System;
using System.Windows.Forms;

namespace OBROTRA.Windows.Classes
{
    /// <summary>
    /// Shared selection context passed between screens. Ids default to 0, which the search code
    /// treats as "nothing selected"; a case id of -1 is stored when the case box is cleared.
    /// </summary>
    public class BaseContext
    {

        public BaseContext()
        {
        }

        public int iCustomerID { get; set; }
        public int iFolderID { get; set; }
        public int iCaseID { get; set; }
        public int iTaskID { get; set; }
        public int iExpenseID { get; set; }
        public int iServiceID { get; set; }
        /// <summary>
        /// Guarda o contexto da Despesa Pai para pedidos com Calculo Automatico do Periodo de Inicio.
        /// </summary>
        public int iFeeId { get; set; }

        public int iEntityID { get; set; }
        /// <summary>
        /// Dates and times are held as strings, so any parsing or formatting is left to the
        /// callers.
        /// </summary>
        public string dtDataFim { get; set; }
        public string dtHoraInicio { get; set; }
        public string dtHoraFim { get; set; }
        public string sDeadline { get; set; }
        public int iCompanyID { get; set; }

        public int iUserID { get; set; }

        public int iProfileID { get; set; }
        /// <summary>
        /// Propriedade que indica se as listagens devem ser atualizadas ou não.
        /// </summary>
        public bool bRefreshList { get; set; }

        /// <summary>
        /// Indica que a lista esta sendo iniciada dentro do contexto de uma Pasta, logo deve-se filtrar a listagem pela IDPasta
        /// </summary>
        public bool bListInFolderContext { get; set; }

        public String sFolderReference { get; set; }
        public String sCaseReference { get; set; }
        public String sCustomerName { get; set; }
    }
}
