/*
 * Loads the options record from the Scripts database into an Opcoes object, copying each non-null
 * column into the matching property. It then makes sure a POS paper format id is set, defaulting
 * to 2, and fills the linked POSPaper through POSFormatoBusinessRules.Get. The other members are
 * thin wrappers over OpcoesDataAccess: reading NC and a certificate id, and writing POS settings,
 * the admin-change flag, the main options, the logo file, the e-invoice flag and key/value billing
 * options. One admin-change overload can join or start a transaction on the shared
 * ConnectionManager singleton.
 */
using System;
using System.Data;
using System.Data.Common;

using OBROTRA.DataAccess.Opcoes;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessObjects.Option;

namespace OBROTRA.BusinessEntities.Opcoes
{
    /// <summary>
    /// Holds no instance state; every member is static, so the public constructor only allows
    /// instances that carry nothing.
    /// </summary>
    public class OpcoesBusinessRules
    {
        public OpcoesBusinessRules() { }

        #region OpcoesBusinessRules
        /// <summary>
        /// Starts from a new Opcoes, so any property whose column is null keeps that type's default
        /// value.
        /// </summary>
        public static Opcoes Get()
        {
            Opcoes registo = new Opcoes();

            return OpcoesBusinessRules.Get(registo);
        }

        /// <summary>
        /// Fills the passed instance in place and returns that same reference, so a caller can
        /// pre-set values that null columns will not overwrite.
        /// </summary>
        public static Opcoes Get(Opcoes registo)
        {
            // Reads come from the Scripts connection with the false flag that every Scripts lookup
            // in these files passes; the reader is disposed by the using block even if a
            // conversion throws.
            Microsoft.Practices.EnterpriseLibrary.Data.Database dbScripts = ConnectionManager.GetInstance().GetDatabase(EnumConnection.Scripts, false);
            using (IDataReader dr = OpcoesDataAccess.Get(dbScripts))
            {
                // Each row read overwrites the properties, so with several rows the last non-null
                // value of each column wins. With no rows, registo comes back unchanged except for
                // the POS format handling below.
                while (dr.Read())
                {
                    // GetOrdinal throws if a column is missing from the result set, so the query
                    // must return every column named here.
                    if (!dr.IsDBNull(dr.GetOrdinal("NomeEmp")))
                    {
                        registo.NomeEmp = dr.GetString(dr.GetOrdinal("NomeEmp"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Morada")))
                    {
                        registo.Morada = dr.GetString(dr.GetOrdinal("Morada"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Localidade")))
                    {
                        registo.Localidade = dr.GetString(dr.GetOrdinal("Localidade"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CodigoPostal")))
                    {
                        registo.CodigoPostal = dr.GetString(dr.GetOrdinal("CodigoPostal"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("LocalPostal")))
                    {
                        registo.LocalPostal = dr.GetString(dr.GetOrdinal("LocalPostal"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IndicativoPais")))
                    {
                        registo.IndicativoPais = dr.GetString(dr.GetOrdinal("IndicativoPais"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Telefone")))
                    {
                        registo.Telefone = dr.GetString(dr.GetOrdinal("Telefone"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Movel")))
                    {
                        registo.Movel = dr.GetString(dr.GetOrdinal("Movel"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Fax")))
                    {
                        registo.Fax = dr.GetString(dr.GetOrdinal("Fax"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Email")))
                    {
                        registo.Email = dr.GetString(dr.GetOrdinal("Email"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("HomePage")))
                    {
                        registo.HomePage = dr.GetString(dr.GetOrdinal("HomePage"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Matricula")))
                    {
                        registo.Matricula = dr.GetString(dr.GetOrdinal("Matricula"));
                    }
                    // GetDateTime needs a date-typed column; any other stored type raises
                    // InvalidCastException instead of being converted.
                    if (!dr.IsDBNull(dr.GetOrdinal("Data")))
                    {
                        registo.Data = dr.GetDateTime(dr.GetOrdinal("Data"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("LocalRegisto")))
                    {
                        registo.LocalRegisto = dr.GetString(dr.GetOrdinal("LocalRegisto"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("NC")))
                    {
                        registo.NC = dr.GetString(dr.GetOrdinal("NC"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("NomeComercial")))
                    {
                        registo.NomeComercial = dr.GetString(dr.GetOrdinal("NomeComercial"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CapitalSocial")))
                    {
                        // CapitalSocial is read as decimal, while RetencaoTaxa further down is
                        // read as double, so each column's database type must match its getter.
                        registo.CapitalSocial = dr.GetDecimal(dr.GetOrdinal("CapitalSocial"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CapSocialMoedaID")))
                    {
                        registo.CapSocialMoedaID = dr.GetInt32(dr.GetOrdinal("CapSocialMoedaID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("RefClientes")))
                    {
                        registo.RefClientes = dr.GetInt32(dr.GetOrdinal("RefClientes"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("RefFornecdores")))
                    {
                        registo.RefFornecdores = dr.GetInt32(dr.GetOrdinal("RefFornecdores"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("RefFuncionarios")))
                    {
                        registo.RefFuncionarios = dr.GetInt32(dr.GetOrdinal("RefFuncionarios"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("RefComerciais")))
                    {
                        registo.RefComerciais = dr.GetInt32(dr.GetOrdinal("RefComerciais"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("RefProdutos")))
                    {
                        registo.RefProdutos = dr.GetInt32(dr.GetOrdinal("RefProdutos"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("MoedaID")))
                    {
                        registo.MoedaID = dr.GetInt32(dr.GetOrdinal("MoedaID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PathTemplates")))
                    {
                        registo.PathTemplates = dr.GetString(dr.GetOrdinal("PathTemplates"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PathFichComuns")))
                    {
                        registo.PathFichComuns = dr.GetString(dr.GetOrdinal("PathFichComuns"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("AdminAlteraDocs")))
                    {
                        registo.AdminAlteraDocs = dr.GetInt32(dr.GetOrdinal("AdminAlteraDocs"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("LogoFicheiro")))
                    {
                        registo.LogoFicheiro = dr.GetString(dr.GetOrdinal("LogoFicheiro"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ScriptOk")))
                    {
                        registo.ScriptOk = dr.GetInt32(dr.GetOrdinal("ScriptOk"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ClientePOS")))
                    {
                        registo.ClientePOS = dr.GetInt32(dr.GetOrdinal("ClientePOS"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumPosCli")))
                    {
                        registo.NumPosCli = dr.GetInt32(dr.GetOrdinal("NumPosCli"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("MeioPagamentoDef")))
                    {
                        registo.MeioPagamentoDef = dr.GetInt32(dr.GetOrdinal("MeioPagamentoDef"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ReportSemSocial")))
                    {
                        registo.ReportSemSocial = dr.GetInt32(dr.GetOrdinal("ReportSemSocial"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("RetencaoActiva")))
                    {
                        registo.RetencaoActiva = dr.GetInt32(dr.GetOrdinal("RetencaoActiva"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("RetencaoTaxa")))
                    {
                        registo.RetencaoTaxa = dr.GetDouble(dr.GetOrdinal("RetencaoTaxa"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoLogo")))
                    {
                        registo.TipoLogo = dr.GetInt32(dr.GetOrdinal("TipoLogo"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumDecimas")))
                    {
                        registo.NumDecimas = dr.GetInt32(dr.GetOrdinal("NumDecimas"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Expedicao")))
                    {
                        registo.Expedicao = dr.GetInt32(dr.GetOrdinal("Expedicao"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DocMostraTratamento")))
                    {
                        registo.DocMostraTratamento = dr.GetInt32(dr.GetOrdinal("DocMostraTratamento"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DocEscondeEscudos")))
                    {
                        registo.DocEscondeEscudos = dr.GetInt32(dr.GetOrdinal("DocEscondeEscudos"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PrecoVendaDefeito")))
                    {
                        registo.PrecoVendaDefeito = dr.GetInt32(dr.GetOrdinal("PrecoVendaDefeito"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DocSemDetalheIVA")))
                    {
                        registo.DocSemDetalheIVA = dr.GetInt32(dr.GetOrdinal("DocSemDetalheIVA"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CatalogoCodigoAutomatico")))
                    {
                        registo.CatalogoCodigoAutomatico = dr.GetInt32(dr.GetOrdinal("CatalogoCodigoAutomatico"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("VasilhameActivo")))
                    {
                        registo.VasilhameActivo = dr.GetInt32(dr.GetOrdinal("VasilhameActivo"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("VasilhameImprimeAuto")))
                    {
                        registo.VasilhameImprimeAuto = dr.GetInt32(dr.GetOrdinal("VasilhameImprimeAuto"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("VasilhameSoMovimentado")))
                    {
                        registo.VasilhameSoMovimentado = dr.GetInt32(dr.GetOrdinal("VasilhameSoMovimentado"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ImprimeSemPrevisualizar")))
                    {
                        registo.ImprimeSemPrevisualizar = dr.GetInt32(dr.GetOrdinal("ImprimeSemPrevisualizar"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDPOSFormato")))
                    {
                        // Reads column IDPOSFormato but writes property POSFormatoID; the names
                        // differ on purpose here.
                        registo.POSFormatoID = dr.GetInt32(dr.GetOrdinal("IDPOSFormato"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PapelTimbradoComNC")))
                    {
                        // Turns the stored integer into a bool: any value above zero is true,
                        // while zero or a negative value is false.
                        registo.PapelTimbradoComNC = dr.GetInt32(dr.GetOrdinal("PapelTimbradoComNC")) > 0;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("EmiteImprimeViceVersa")))
                    {
                        registo.EmiteImprimeViceVersa = dr.GetInt32(dr.GetOrdinal("EmiteImprimeViceVersa")) > 0;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("AppConfigura")))
                    {
                        // Enum.Parse on the integer's text accepts any number, including one with
                        // no named member in EnumAppConfiguration, so an unknown stored value
                        // passes through as a bare number.
                        registo.AppConfigura = (EnumAppConfiguration)Enum.Parse(typeof(EnumAppConfiguration), dr.GetInt32(dr.GetOrdinal("AppConfigura")).ToString());
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("SerieIVAPagamento")))
                    {
                        registo.SerieIVAPagamento = dr.GetString(dr.GetOrdinal("SerieIVAPagamento"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseIVAPagamento")))
                    {
                        registo.FraseIVAPagamento = dr.GetString(dr.GetOrdinal("FraseIVAPagamento"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseIVAFactura")))
                    {
                        registo.FraseIVAFactura = dr.GetString(dr.GetOrdinal("FraseIVAFactura"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentLineDefaultItem")))
                    {
                        registo.DocumentLineDefaultItem = dr.GetInt32(dr.GetOrdinal("DocumentLineDefaultItem"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentLineDespesaIVA")))
                    {
                        registo.DocumentLineDespesaIVA = dr.GetInt32(dr.GetOrdinal("DocumentLineDespesaIVA"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("SegundaMoedaID")))
                    {
                        registo.SegundaMoedaID = dr.GetInt32(dr.GetOrdinal("SegundaMoedaID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ReportComMatricula")))
                    {
                        registo.ReportComMatricula = dr.GetInt32(dr.GetOrdinal("ReportComMatricula"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("EFaturaAuto")))
                    {
                        registo.EFaturaAuto = dr.GetInt32(dr.GetOrdinal("EFaturaAuto"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("AutenticacaoID")))
                    {
                        registo.AutenticacaoID = dr.GetInt32(dr.GetOrdinal("AutenticacaoID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Utilizador")))
                    {
                        registo.Utilizador = dr.GetString(dr.GetOrdinal("Utilizador"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Senha")))
                    {
                        registo.Senha = dr.GetString(dr.GetOrdinal("Senha"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DataInicio")))
                    {
                        registo.DataInicio = dr.GetDateTime(dr.GetOrdinal("DataInicio"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("VendedorAmbulante")))
                    {
                        // GetBoolean only accepts a boolean or bit column; an integer column here
                        // throws InvalidCastException rather than being treated as a flag.
                        registo.VendedorAmbulante = dr.GetBoolean(dr.GetOrdinal("VendedorAmbulante"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Pais")))
                    {
                        registo.Pais = dr.GetString(dr.GetOrdinal("Pais"));
                    }
                    //VATActive
                    if (!dr.IsDBNull(dr.GetOrdinal("VATActive")))
                    {
                        registo.VATActive = dr.GetBoolean(dr.GetOrdinal("VATActive"));
                    }
                }
            }
            // Covers a null IDPOSFormato column, a missing row and any stored value of zero or
            // below. In each case format 2 is used, so a POS format is always looked up.
            if (registo.POSFormatoID <= 0)
            {
                registo.POSFormatoID = 2;
            }
            // After the default above, POSFormatoID is always positive, so this lookup always
            // runs.
            if (registo.POSFormatoID > 0)
                POSFormatoBusinessRules.Get(registo.POSPaper);
            return registo;
        }

        /// <summary>
        /// Uses the parameterless OpcoesDataAccess.Get, not the Scripts-database overload used
        /// above. Returns the last non-null NC read, or an empty string when there are no rows or
        /// NC is null.
        /// </summary>
        public static string GetNC()
        {
            string sNC = "";
            using (IDataReader dr = OpcoesDataAccess.Get())
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("NC")))
                    {
                        sNC = dr.GetString(dr.GetOrdinal("NC"));
                    }
                }
            }
            return sNC;
        }

        /// <summary>
        /// Looks up the certificate for sProdutoKey and returns its IDCertificacao, with
        /// ChaveVersao in the out parameter.
        /// </summary>
        public static int GetCertificadoID(string sProdutoKey, out int iChaveVersao)
        {
            // Assigns the out parameter first so it has a value on every path; with no row, both
            // the result and iChaveVersao stay 0, and with several rows the last non-null values
            // win.
            iChaveVersao = 0;
            int iIDCertificacao = 0;

            using (IDataReader dr = OpcoesDataAccess.GetCertificadoID(sProdutoKey))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("IDCertificacao")))
                    {
                        iIDCertificacao = dr.GetInt32(dr.GetOrdinal("IDCertificacao"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("ChaveVersao")))
                    {
                        iChaveVersao = dr.GetInt32(dr.GetOrdinal("ChaveVersao"));
                    }
                }
            }

            return iIDCertificacao;
        }

        /// <summary>
        /// Reads from registo but never assigns to it. It forwards the print-without-preview and
        /// container flags together with POSFormatoNome and POSFormatoID.
        /// </summary>
        public static void UpdatePOS(ref Opcoes registo)
        {
            OpcoesBusinessRules.UpdatePOS(
                registo.ImprimeSemPrevisualizar, registo.VasilhameImprimeAuto, registo.VasilhameSoMovimentado,
                registo.POSFormatoNome, registo.POSFormatoID);
        }

        /// <summary>
        /// Passes straight through to OpcoesDataAccess.UpdatePOS with no checks, so a zero or
        /// negative format id is stored as given.
        /// </summary>
        public static void UpdatePOS(int imprimeSemPrevisualizar, int vasilhameImprimeAuto, int vasilhameSoMovimentado, string posPaperName, int posFormatoID)
        {
            OpcoesDataAccess.UpdatePOS(imprimeSemPrevisualizar, vasilhameImprimeAuto, vasilhameSoMovimentado, posPaperName, posFormatoID);
        }

        /// <summary>
        /// Runs the update on the caller's database and transaction, leaving commit or rollback to
        /// the caller.
        /// </summary>
        public static bool UpdateAdminAlteraInTrans(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, bool bAdminAltera)
        {
            return OpcoesDataAccess.UpdateAdminAltera(db, trans, bAdminAltera);
        }

        /// <summary>
        /// Joins the ConnectionManager's active transaction, or opens one when there is none. It
        /// never commits or rolls back, so a transaction begun here stays open on the shared
        /// ConnectionManager until other code finishes it.
        /// </summary>
        public static bool UpdateAdminAlteraInTrans(bool bAdminAltera)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();

            if (cm.Transaction == null)
            {
                // A connection is created only when none is stored yet, and it is saved on the
                // manager so later calls reuse it.
                if (cm.Connection == null)
                    cm.Connection = cm.GetConnection();
                // An existing but closed connection is reopened, because a transaction cannot
                // begin on a closed connection.
                if (cm.Connection.State != ConnectionState.Open)
                    cm.Connection.Open();
                // Only runs when no transaction was active, so a transaction that is already open
                // is never replaced.
                cm.BeginTransaction();
            }

            // The Scripts database object is paired with cm.Transaction, which is either the one
            // found or the one just begun above.
            return OpcoesDataAccess.UpdateAdminAltera(cm.GetDatabase(EnumConnection.Scripts, false), cm.Transaction, bAdminAltera);
        }

        /// <summary>
        /// Same update without a transaction argument, so it takes no part in any transaction held
        /// by ConnectionManager.
        /// </summary>
        public static bool UpdateAdminAltera(bool bAdminAltera)
        {
            return OpcoesDataAccess.UpdateAdminAltera(bAdminAltera);
        }

        /// <summary>
        /// Writes only the properties listed below to the Scripts database. The company identity
        /// fields read by Get, such as NomeEmp, Morada and NC, are not passed and so cannot be
        /// changed through this method.
        /// </summary>
        public static void Update(Opcoes opc)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database dbScripts = ConnectionManager.GetInstance().GetDatabase(EnumConnection.Scripts, false);

            OpcoesDataAccess.Update(dbScripts,
                opc.TipoLogo, opc.PathTemplates, opc.MoedaID, opc.SegundaMoedaID, opc.NumDecimas,
                opc.DocMostraTratamento, opc.DocSemDetalheIVA, opc.ReportSemSocial, opc.PapelTimbradoComNC, opc.ReportComMatricula, 
                opc.MeioPagamentoDef, opc.DocumentLineDefaultItem, opc.DocumentLineDespesaIVA,
                opc.RetencaoActiva, opc.RetencaoTaxa,
                opc.EFaturaAuto, opc.AutenticacaoID, opc.Utilizador, opc.Senha, opc.DataInicio, opc.EURMoedaPrincImp, opc.EmiteImprimeViceVersa, opc.LogoFicheiro, opc.VATActive);
        }

        /// <summary>
        /// Updates just the logo file name, using the Scripts database overload of
        /// OpcoesDataAccess.Update.
        /// </summary>
        public static void Update(string LogoFicheiro)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database dbScripts = ConnectionManager.GetInstance().GetDatabase(EnumConnection.Scripts, false);

            OpcoesDataAccess.Update(dbScripts, LogoFicheiro);
        }
        #endregion

        #region Update EFaturaAuto
        /// <summary>
        /// Forwards the e-invoice flag value to OpcoesDataAccess.UpdateEFaturaAuto unchanged.
        /// </summary>
        public static void UpdateEFaturaAuto(int eFaturaAuto)
        {
            OpcoesDataAccess.UpdateEFaturaAuto(eFaturaAuto);
        }
        #endregion

        //Opcoes para o Billing OBROTRA
        #region Option Billing
        public static String OptionBillingGet(string key)
        {
            // Returns the stored value for one billing option key, as OpcoesDataAccess provides
            // it.
            return OpcoesDataAccess.OptionBillingGet(key);
        }

        /// <summary>
        /// Returns every billing option as OptionBilling items, each holding an Opcao key and a
        /// Valor value.
        /// </summary>
        public static System.Collections.Generic.List<OptionBilling> OptionBillingGet()
        {
            return OpcoesDataAccess.OptionBillingGet();
        }

        /// <summary>
        /// Writes one billing option value under its key.
        /// </summary>
        public static void OptionBillingUpdate(string key, string value)
        {
            OpcoesDataAccess.OptionBillingUpdate(key, value);
        }

        /// <summary>
        /// Makes one data-access call per item, in list order, with nothing wrapped around them in
        /// this method. A null list throws NullReferenceException, and an empty list writes
        /// nothing.
        /// </summary>
        public static void OptionBillingUpdate(System.Collections.Generic.List<OptionBilling> optionBilling)
        {
            optionBilling.ForEach(item =>
            {
                OpcoesDataAccess.OptionBillingUpdate(item.Opcao, item.Valor);
            });
        }
        #endregion
    }
}
