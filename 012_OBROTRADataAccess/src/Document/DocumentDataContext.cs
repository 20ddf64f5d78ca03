/*
 * Gives the document layer typed calls to stored procedures over one connection string. Two styles
 * sit side by side. Methods tagged with Function attributes go through LINQ to SQL's
 * ExecuteMethodCall, which maps the method to the named procedure and its typed parameters. The
 * others pass a command text and positional arguments to ExtensionMethods.ExecCommand or
 * ExecuteFirst<int>. Query methods return IMultipleResults, which the caller reads with
 * GetResult<T> while the context is still alive.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.BusinessObjects.NumberingFormat;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Document
{
    public class DocumentDataContext : DataContext
    {
        #region Construtor

        public DocumentDataContext(string connectionString) : base(connectionString) { }

        #endregion

        [Function(Name = "dbo.spCanvasserCommissionGet")]
        [ResultType(typeof(objCanvasserCommission))]
        public IMultipleResults CanvasserCommissionGet([Parameter(DbType = "Int null")]int idDocument)
        {
            // GetCurrentMethod lets ExecuteMethodCall read this method's Function, ResultType and
            // Parameter attributes, so the procedure name, the objCanvasserCommission row type and
            // the Int parameter all come from the attributes above. The cast is needed because
            // GetCurrentMethod returns a MethodBase.
            var result = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), idDocument);
            return (IMultipleResults)result.ReturnValue;
        }

        [Function(Name = "dbo.spNumberingFormatGet")]
        [ResultType(typeof(NumberingFormat))]
        public IMultipleResults FormatNumberingGetAll([Parameter(DbType = "NvarChar null")] string countryISO)
        {
            // Same attribute-driven mapping as CanvasserCommissionGet; countryISO is sent as a
            // nullable NVarChar, so a null string reaches the procedure as NULL.
            var result = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), countryISO);
            return (IMultipleResults)result.ReturnValue;
        }

        public void CanvasserCommissionInsert(objCanvasserCommission canvasserCommission, int createdByUser)
        {
            // Arguments go by position, so their order here must match the parameter order of
            // spCanvasserCommissionInsert; no ID of the new row comes back.
            ExtensionMethods.ExecCommand(this, "exec spCanvasserCommissionInsert", canvasserCommission.IDDocument, canvasserCommission.IDAttributeCustomer,
                canvasserCommission.IDKLFolder, canvasserCommission.IDEntityCanvasser, canvasserCommission.Amount, canvasserCommission.PercentageCanvasser,
                canvasserCommission.AmountCanvasser, createdByUser);
        }

        public void CanvasserCommissionUpdate(objCanvasserCommission canvasserCommission, int modifiedByUser)
        {
            // Same positional call as the insert, with IDCanvasserCommission first to pick the row
            // and modifiedByUser last in place of createdByUser.
            ExtensionMethods.ExecCommand(this, "exec spCanvasserCommissionUpdate", canvasserCommission.IDCanvasserCommission, canvasserCommission.IDDocument, canvasserCommission.IDAttributeCustomer,
                canvasserCommission.IDKLFolder, canvasserCommission.IDEntityCanvasser, canvasserCommission.Amount, canvasserCommission.PercentageCanvasser,
                canvasserCommission.AmountCanvasser, modifiedByUser);
        }

        [Function(Name = "dbo.spCanvasserCommissionDelete")]
        public int CanvasserCommissionDelete([Parameter(DbType = "Int null")]int idCanvasserCommission)
        {
            var result = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), idCanvasserCommission);
            // For a procedure mapped with an int result, ReturnValue is the value of the
            // procedure's RETURN statement, not a row count from a result set.
            return ((int)(result.ReturnValue));
        }

        public int SerieLetterExists(int idDocument)
        {
            // Unlike the other calls, the command text already ends in the named parameter
            // @IDDocument = , with idDocument handed to ExecuteFirst<int> after it.
            return ExtensionMethods.ExecuteFirst<int>(this, "exec spKGSerieLetterExists @IDDocument = ", idDocument);
        }

        public int ChecksRelations(int idDocument, int idDocumentType)
        {
            return ExtensionMethods.ExecuteFirst<int>(this, "exec spDocumentoVerificaRelacoes", idDocument, idDocumentType);
        }

        public int DocumentValidateSerieLetter(int idDocumentType, string letter, bool yearly, int idSerie, int idNumberingFormat)
        {
            return ExtensionMethods.ExecuteFirst<int>(this, "exec spTipoDocumentoValidaSerieLetra",
                idDocumentType, letter, yearly, idSerie, idNumberingFormat);
        }

        public void SeriesClose(int idUser, string userName, string userWindows, int idDocumentType, int idSerie)
        {
            // Here the three user values come first; ControlCloseSeries below takes them last, so
            // each call's order must match its own procedure.
            ExtensionMethods.ExecCommand(this, "exec spDocumentoSetNewSerie", idUser,
                userName, userWindows, idDocumentType, idSerie);
        }

        public void ControlCloseSeries(int idDocumentType, int idSerie, string letter,
            bool yearly, string nextLetter, int idUser, string userName, string userWindows)
        {
            ExtensionMethods.ExecCommand(this, "exec spSerieControloFechaSerie",
                idDocumentType, idSerie, letter, yearly, nextLetter, idUser, userName, userWindows);
        }

        public void RestoreHistoryInsert(string database, string restoreFile)
        {
            ExtensionMethods.ExecCommand(this, "exec spRestoreHistoryInsert", database, restoreFile);
        }

        public int DocumentGetMaxID()
        {
            return ExtensionMethods.ExecuteFirst<int>(this, "exec spDocumentGetMaxID");
        }

        public int DocumentGetLastIssueID()
        {
            return ExtensionMethods.ExecuteFirst<int>(this, "exec spDocumentGetLastIssueID");
        }

    }
}
