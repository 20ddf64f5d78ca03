/*
 * Reads and writes the system option settings and the billing option key/value pairs. Each public
 * shortcut gets a Database from ConnectionManager and passes it to an overload that takes an
 * explicit Database. Where a DbTransaction is offered, the shortcut passes null, and the command
 * joins a transaction only when one is given. Most settings go through stored procedures, two
 * updates use inline SQL against Opc_Opcoes, and the billing options use a LINQ to SQL DataContext
 * built from the Billing connection string. UpdateAdminAltera and the billing option methods use
 * EnumConnection.Billing, while UpdatePOS, GetCertificadoID and UpdateEFaturaAuto use
 * DBInstance().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.Option;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Opcoes
{
    public class OpcoesDataAccess : BaseDataAccess
    {
        #region Get
        /// <summary>
        /// Obtém as opções do sistema
        /// </summary>
        /// <returns>DataReader com os dados das opções</returns>
        public static IDataReader Get()
        {
            // No Database is passed, so the base helper chooses the connection; the caller must
            // close the returned reader.
            return SPExecuteReader("spOpcoesGet");
        }

        /// <summary>
        /// Obtém as opções do sistema
        /// </summary>
        /// <param name="db"></param>
        /// <returns>DataReader com os dados das opções</returns>
        public static IDataReader Get(Database db)
        {
            // A null db falls back to the parameterless helper, so Get(null) behaves exactly like
            // Get().
            if (db != null)
            {
                return SPExecuteReader(db, "spOpcoesGet");
            }
            return SPExecuteReader("spOpcoesGet");
        }
        #endregion



        public static bool UpdateAdminAltera(bool bAdminAltera)
        {
            // Targets the Billing connection, not DBInstance() as UpdatePOS does, and passes a
            // null transaction so the procedure runs on its own.
            return UpdateAdminAltera(ConnectionManager.GetInstance().GetDatabase(EnumConnection.Billing), (DbTransaction)null, bAdminAltera);
        }

        public static bool UpdateAdminAltera(Database db, DbTransaction trans, bool bAdminAltera)
        {
            return SPExecuteScalarWithSingleBool(db, trans, "spOpcoesUpdateAdminAltera", "@AdminAltera", bAdminAltera);
        }

        #region UpdatePOS

        public static void UpdatePOS(
            int imprimeSemPrevisualizar, 
            int vasilhameImprimeAuto, 
            int vasilhameSoMovimentado, 
            string posPaperName, 
            int posFormatoID)
        {
            // Runs against DBInstance() with a null transaction, so the update commits by itself
            // instead of joining a caller's unit of work.
            UpdatePOS(
                ConnectionManager.GetInstance().DBInstance(),
                (DbTransaction)null,
                imprimeSemPrevisualizar,
                vasilhameImprimeAuto,
                vasilhameSoMovimentado,
                posPaperName, 
                posFormatoID);
        }

        /// <summary>
        /// Writes all POS printing options in one call to spPOSOpcoesUpdate: the three int flags
        /// and the format ID go as Int32 and the paper name as String.
        /// </summary>
        public static void UpdatePOS(
            Database db, 
            DbTransaction trans,
            int imprimeSemPrevisualizar,
            int vasilhameImprimeAuto,
            int vasilhameSoMovimentado,
            string posPaperName,
            int posFormatoID)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPOSOpcoesUpdate");
   
            db.AddInParameter(cmd, "@ImprimeSemPrevisualizar", DbType.Int32, imprimeSemPrevisualizar);
            db.AddInParameter(cmd, "@VasilhameImprimeAuto", DbType.Int32, vasilhameImprimeAuto);
            db.AddInParameter(cmd, "@VasilhameSoMovimentado", DbType.Int32, vasilhameSoMovimentado);
            db.AddInParameter(cmd, "@POSPaperName", DbType.String, posPaperName);
            db.AddInParameter(cmd, "@IDPOSFormato", DbType.Int32, posFormatoID);
            
            // With a transaction the command runs on that transaction's connection and commits or
            // rolls back with it; without one, the Database opens and closes its own connection.
            if (trans != null)
            {
                db.ExecuteNonQuery(cmd, trans);
            }
            else
            {
                db.ExecuteNonQuery(cmd);
            }
        }
 
        #endregion UpdatePOS

        #region Update

        #region Update
        /// <summary>
        /// Saves the general option row through spOpcoesUpdate with no transaction. Values added
        /// through SPAddInParameter get their parameter type from that base helper.
        /// DocMostraTratamento, DocSemDetalheIVA, ReportSemSocial, PapelTimbradoComNC,
        /// ReportComMatricula, RetencaoActiva and EURMoedaPrincImp are declared explicitly as
        /// Int32.
        /// </summary>
        public static void Update(
            Database db,
            int TipoLogo,
            string PathTemplates,
            int MoedaID,
            int SegundaMoedaID,
            int NumDecimas,
            int DocMostraTratamento,
            int DocSemDetalheIVA,
            int ReportSemSocial,
            bool PapelTimbradoComNC,
            int ReportComMatricula,
            int MeioPagamentoDef,
            int DocumentLineDefaultItem,
            int DocumentLineDespesaIVA,
            int RetencaoActiva,
            double RetencaoTaxa,
            int EFaturaAuto,
            int AutenticacaoID,
            string Utilizador,
            string Senha,
            DateTime DataInicio,
            int EURMoedaPrincImp,
            bool EmiteImprimeViceVersa,
            string LogoFicheiro,
            bool VATActive)
        {
            DbCommand cmd = db.GetStoredProcCommand("spOpcoesUpdate");
            SPAddInParameter(db, cmd, "@TipoLogo", TipoLogo);
            SPAddInParameter(db, cmd, "@PathTemplates", PathTemplates);
            SPAddInParameter(db, cmd, "@MoedaID", MoedaID);
            SPAddInParameter(db, cmd, "@SegundaMoedaID", SegundaMoedaID);
            SPAddInParameter(db, cmd, "@NumDecimas", NumDecimas);
            db.AddInParameter(cmd, "@DocMostraTratamento", DbType.Int32, DocMostraTratamento);
            db.AddInParameter(cmd, "@DocSemDetalheIVA", DbType.Int32, DocSemDetalheIVA);
            db.AddInParameter(cmd, "@ReportSemSocial", DbType.Int32, ReportSemSocial);
            db.AddInParameter(cmd, "@PapelTimbradoComNC", DbType.Int32, PapelTimbradoComNC);
            db.AddInParameter(cmd, "@ReportComMatricula", DbType.Int32, ReportComMatricula);
            SPAddInParameter(db, cmd, "@MeioPagamentoDef", MeioPagamentoDef);
            SPAddInParameter(db, cmd, "@DocumentLineDefaultItem", DocumentLineDefaultItem);
            SPAddInParameter(db, cmd, "@DocumentLineDespesaIVA", DocumentLineDespesaIVA);
            db.AddInParameter(cmd, "@RetencaoActiva", DbType.Int32, RetencaoActiva);
            SPAddInParameter(db, cmd, "@RetencaoTaxa", RetencaoTaxa);
            SPAddInParameter(db, cmd, "@EFaturaAuto", EFaturaAuto);
            db.AddInParameter(cmd, "@EURMoedaPrincImp", DbType.Int32, EURMoedaPrincImp);
            SPAddInParameter(db, cmd, "@EmiteImprimeViceVersa", EmiteImprimeViceVersa);
            SPAddInParameter(db, cmd, "@AutenticacaoID", AutenticacaoID);
            SPAddInParameter(db, cmd, "@Utilizador", Utilizador);
            SPAddInParameter(db, cmd, "@Senha", Senha);
            SPAddInParameter(db, cmd, "@DataInicio", DataInicio);
            SPAddInParameter(db, cmd, "@VATActive", VATActive);

            db.ExecuteNonQuery(cmd);
        } 
        #endregion

        /// <summary>
        /// Updates only the logo file name, and only on the row whose ID is 1; if no such row
        /// exists, nothing changes and no error is raised because the affected-row count is
        /// ignored.
        /// </summary>
        public static void Update(Database db, string LogoFicheiro)
        {
            const string sql = @"update Opc_Opcoes set LogoFicheiro = @LogoFicheiro where ID = 1";
            DbCommand cmd = db.GetSqlStringCommand(sql);
            // A null name is written as an empty string, so the column receives '' rather than
            // NULL.
            db.AddInParameter(cmd, "@LogoFicheiro", DbType.String, LogoFicheiro ?? string.Empty);
            db.ExecuteNonQuery(cmd);
        }
        #endregion

        public static IDataReader GetCertificadoID(string sProdutoKey)
        {
            return GetCertificadoID(
                ConnectionManager.GetInstance().DBInstance(), 
                (DbTransaction)null,
                sProdutoKey);
        }

        /// <summary>
        /// Looks up certificate data for a product key through spOpcoesGetCertificado and returns
        /// an open reader that the caller must read and close.
        /// </summary>
        public static IDataReader GetCertificadoID(Database db, DbTransaction trans, string sProdutoKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spOpcoesGetCertificado");
            
            db.AddInParameter(cmd, "@ProdutoKey", DbType.String, sProdutoKey);
            
            return trans != null
                ? db.ExecuteReader(cmd, trans)
                : db.ExecuteReader(cmd);
        }

        public static void UpdateEFaturaAuto(
            int eFaturaAuto)
        {
            UpdateEFaturaAuto(
                ConnectionManager.GetInstance().DBInstance(),
                (DbTransaction)null,
                eFaturaAuto);
        }

        public static void UpdateEFaturaAuto(
            Database db, 
            DbTransaction trans,
            int eFaturaAuto)
        {
            // limit to one line
            string sql = @"UPDATE [Opc_Opcoes] SET EFaturaAuto =" + eFaturaAuto +
                " where id = (select top 1 id from opc_opcoes)";
            // eFaturaAuto is an int joined into the text, so for 1 the statement reads UPDATE
            // [Opc_Opcoes] SET EFaturaAuto =1 where id = (select top 1 id from opc_opcoes). Top 1
            // has no ORDER BY, so the server picks the row, and on an empty table the subquery
            // yields NULL and no row changes.
            if (trans != null)
            {
                db.ExecuteNonQuery(trans, CommandType.Text, sql);
            }
            else
            {
                db.ExecuteNonQuery(CommandType.Text, sql);
            }
        }

        #region Option Billing
 
        public static string OptionBillingGet(string key)
        {
            return OptionBillingGet(ConnectionManager.GetInstance().GetDatabase(EnumConnection.Billing), key);
        }

        /// <summary>
        /// Builds a new DataContext on each call. The query becomes a SQL WHERE on Opcao and runs
        /// only when FirstOrDefault executes it. It returns the Valor of the first matching row, or
        /// null when no row has that key.
        /// </summary>
        private static string OptionBillingGet(Database db, string key)
        {
            DataContext dbLinq = new DataContext(db.ConnectionString);
            Table<OBROTRA.BusinessObjects.Option.OptionBilling> optionBillingTable = dbLinq.GetTable<OBROTRA.BusinessObjects.Option.OptionBilling>();

            IQueryable<string> query = 
                from optionBilling in optionBillingTable
                where optionBilling.Opcao == key
                select optionBilling.Valor;
            
            return query.FirstOrDefault();
        }
        
        public static List<BusinessObjects.Option.OptionBilling> OptionBillingGet()
        {
            return OptionBillingGet(ConnectionManager.GetInstance().GetDatabase(EnumConnection.Billing));
        }

        /// <summary>
        /// ToList runs the query before returning, so the caller gets a filled list of every row,
        /// or an empty list when the table has none.
        /// </summary>
        private static List<BusinessObjects.Option.OptionBilling> OptionBillingGet(Database db)
        {
            DataContext dbLinq = new DataContext(db.ConnectionString);
            Table<OBROTRA.BusinessObjects.Option.OptionBilling> OptionBilling = dbLinq.GetTable<OBROTRA.BusinessObjects.Option.OptionBilling>();

            IQueryable<OBROTRA.BusinessObjects.Option.OptionBilling> query = from optionBilling in OptionBilling
                                                                         select optionBilling;

            return query.ToList();
        } 

        public static void OptionBillingUpdate(string key, string value)
        {
            OptionBillingUpdate(ConnectionManager.GetInstance().GetDatabase(EnumConnection.Billing), key, value);
        }

        /// <summary>
        /// Single throws InvalidOperationException when no row, or more than one row, has Opcao
        /// equal to key, so the key must already exist exactly once. The loaded entity is tracked
        /// by dbLinq, so setting Valor and then calling SubmitChanges sends an UPDATE for that row.
        /// </summary>
        private static void OptionBillingUpdate(Database db, string key, string value)
        {
            DataContext dbLinq = new DataContext(db.ConnectionString);

            Table<OBROTRA.BusinessObjects.Option.OptionBilling> optionBilling = dbLinq.GetTable<OBROTRA.BusinessObjects.Option.OptionBilling>();

            BusinessObjects.Option.OptionBilling oform = optionBilling.Single(optionbilling => optionbilling.Opcao == key);

            oform.Valor = value;
            dbLinq.SubmitChanges();
        } 
        #endregion
    }
}
