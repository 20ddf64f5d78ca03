/*
 * Fetches sales, VAT, totals and report data sets from stored procedures. The LoadMapa methods
 * come in pairs running the same procedure: one returns a new DataSet, the other loads the result
 * into a DataSet the caller supplies, under the table name sTable, so several results can be
 * gathered in one DataSet. Both kinds go through BaseDataAccess helpers that take the procedure
 * name and name/value pairs but no Database. Each Report method has an overload using the shared
 * _dbKG handle and one accepting any Database. All four Report methods build their command the
 * same way, and a DateTime.MinValue start means there is no date range.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using OBROTRA.Util.Enums;
using OBROTRA.Util;


namespace OBROTRA.DataAccess.Mapa
{
    public class MapaDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Connection chosen by EnumConnection.KG, resolved once on first use of the class. The
        /// Report overloads without a Database argument run on it.
        /// </summary>
        private static Database _dbKG = OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(EnumConnection.KG);

        #region LoadMapa
        public static DataSet GetVendaDataSet(DateTime dataInicial, DateTime dataFinal, int clienteID, int produtoID)
        {
            return BaseDataAccess.SPExecuteDataSetWithDateID("spPOSMapaGetVendas", "@DataInicio", dataInicial, "@DataFim", dataFinal, "@ClienteID", clienteID, "@ProdutoID", produtoID);
        }
        /// <summary>
        /// Adds the result as table sTable in ds instead of creating a new DataSet, so ds must not
        /// be null.
        /// </summary>
        public static void GetVendaDataSet(DateTime dataInicial, DateTime dataFinal, int clienteID, int produtoID, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetVendas", "@DataInicio", dataInicial, "@DataFim", dataFinal, "@ClienteID", clienteID, "@ProdutoID", produtoID, ds, sTable);
        }

        public static DataSet GetVendaByDiaDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return BaseDataAccess.SPExecuteDataSetWithDateID("spPOSMapaGetVendasByDia", "@DataInicio", dataInicial, "@DataFim", dataFinal);
        }

        /// <summary>
        /// The procedure and parameters are the same as the overload above; only the place the rows
        /// end up differs.
        /// </summary>
        public static void GetVendaByDiaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetVendasByDia", "@DataInicio", dataInicial, "@DataFim", dataFinal, ds, sTable);
        }

        /// <summary>
        /// Same date-range call, against the procedure that groups sales by day and family.
        /// </summary>
        public static void GetVendaByDiaFamiliaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetVendasByDiaFamilia", "@DataInicio", dataInicial, "@DataFim", dataFinal, ds, sTable);
        }

        /// <summary>
        /// Same as the family version, but it calls the subfamily procedure.
        /// </summary>
        public static void GetVendaByDiaSubFamiliaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetVendasByDiaSubFamilia", "@DataInicio", dataInicial, "@DataFim", dataFinal, ds, sTable);
        }

        public static DataSet GetVendasByPagamentoDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return BaseDataAccess.SPExecuteDataSetWithDateID("spPOSMapaGetVendasByPagamento", "@DataInicio", dataInicial, "@DataFim", dataFinal);
        }

        public static void GetVendasByPagamentoDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetVendasByPagamento", "@DataInicio", dataInicial, "@DataFim", dataFinal, ds, sTable);
        }

        public static DataSet GetIVAByDiaDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return BaseDataAccess.SPExecuteDataSetWithDateID("spPOSMapaGetIVAByDia", "@DataInicio", dataInicial, "@DataFim", dataFinal);
        }

        public static void GetIVAByDiaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetIVAByDia", "@DataInicio", dataInicial, "@DataFim", dataFinal, ds, sTable);
        }

        /// <summary>
        /// Same parameters as the daily VAT methods; only the procedure differs.
        /// </summary>
        public static DataSet GetIVAByMesDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return BaseDataAccess.SPExecuteDataSetWithDateID("spPOSMapaGetIVAByMes", "@DataInicio", dataInicial, "@DataFim", dataFinal);
        }

        public static void GetIVAByMesDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetIVAByMes", "@DataInicio", dataInicial, "@DataFim", dataFinal, ds, sTable);
        }

        public static DataSet GetTotaisByDiaDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return BaseDataAccess.SPExecuteDataSetWithDateID("spPOSMapaGetTotaisByDia", "@DataInicio", dataInicial, "@DataFim", dataFinal);
        }

        public static void GetTotaisByDiaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            SPLoadDataSetWithDateID("spPOSMapaGetTotaisByDia", "@DataInicio", dataInicial, "@DataFim", dataFinal, ds, sTable);
        }
        #endregion

        #region Report

        public static DataSet ReportTotalByDate(int tipodocumentoID, DateTime startDate,DateTime endDate, string sCultureKey)
        {
            return ReportTotalByDate(_dbKG, tipodocumentoID,startDate,endDate,sCultureKey);
        }

        /// <summary>
        /// Parameters are added in this order: document type, then the optional date range, then
        /// the culture key.
        /// </summary>
        public static DataSet ReportTotalByDate(Database db, int tipodocumentoID, DateTime startDate,DateTime endDate, string sCultureKey)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spPOSReportTotalByDate");
            SPAddInParameter(db, dbCommand, "@TipodocumentoID", tipodocumentoID);

            // A startDate equal to DateTime.MinValue adds neither @DataInicial nor @DataFinal,
            // even when endDate holds a real value, so the procedure gets only @TipodocumentoID
            // and @CultureKey. endDate is never checked on its own.
            if (startDate != DateTime.MinValue)
            {
                SPAddInParameter(db, dbCommand, "@DataInicial", startDate);
                SPAddInParameter(db, dbCommand, "@DataFinal", endDate);
            }

            SPAddInParameter(db, dbCommand, "@CultureKey", sCultureKey);

            // SQLExecuteDataSet runs the prepared command on the given db and returns the
            // resulting DataSet.
            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet ReportPaymentsByType(int tipodocumentoID,DateTime startDate,DateTime endDate, string sCurrentCulture)
        {
            return ReportPaymentsByType(_dbKG, tipodocumentoID,startDate,endDate,sCurrentCulture);
        }

        /// <summary>
        /// Builds its command like ReportTotalByDate, so the same DateTime.MinValue rule decides
        /// whether dates are sent.
        /// </summary>
        public static DataSet ReportPaymentsByType(Database db, int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            DbCommand objCommand = db.GetStoredProcCommand("spPOSReportPaymentsByType");
            SPAddInParameter(db, objCommand, "@TipodocumentoID", tipodocumentoID);

            // For example, startDate = DateTime.MinValue with any endDate sends only the document
            // type and the culture.
            if (startDate != DateTime.MinValue)
            {
                SPAddInParameter(db, objCommand, "@DataInicial", startDate);
                SPAddInParameter(db, objCommand, "@DataFinal", endDate);
            }
            SPAddInParameter(db, objCommand, "@CultureKey", sCurrentCulture);

            return SQLExecuteDataSet(db, objCommand);
        }

        public static DataSet ReportPaymentsByDay(int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            return ReportPaymentsByDay(_dbKG, tipodocumentoID,startDate, endDate, sCurrentCulture);
        }

        /// <summary>
        /// The parameter handling matches ReportPaymentsByType; only the stored procedure name
        /// differs.
        /// </summary>
        public static DataSet ReportPaymentsByDay(Database db, int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            DbCommand objCommand = db.GetStoredProcCommand("spPOSReportPaymentsByDay");
            SPAddInParameter(db, objCommand, "@TipodocumentoID", tipodocumentoID);

            if (startDate != DateTime.MinValue)
            {
                SPAddInParameter(db, objCommand, "@DataInicial", startDate);
                SPAddInParameter(db, objCommand, "@DataFinal", endDate);
            }
            SPAddInParameter(db, objCommand, "@CultureKey", sCurrentCulture);

            return SQLExecuteDataSet(db, objCommand);
        }

        public static DataSet ReportExpensesByDate(int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            return ReportExpensesByDate(_dbKG, tipodocumentoID, startDate, endDate, sCurrentCulture);
        }

        /// <summary>
        /// Follows the same pattern as the other report methods and calls
        /// spPOSReportExpensesByDate.
        /// </summary>
        public static DataSet ReportExpensesByDate(Database db, int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            DbCommand objCommand = db.GetStoredProcCommand("spPOSReportExpensesByDate");
            SPAddInParameter(db, objCommand, "@TipodocumentoID", tipodocumentoID);

            if (startDate != DateTime.MinValue)
            {
                SPAddInParameter(db, objCommand, "@DataInicial", startDate);
                SPAddInParameter(db, objCommand, "@DataFinal", endDate);
            }
            SPAddInParameter(db, objCommand, "@CultureKey", sCurrentCulture);

            return SQLExecuteDataSet(db, objCommand);
        }

        #endregion

    }
}
