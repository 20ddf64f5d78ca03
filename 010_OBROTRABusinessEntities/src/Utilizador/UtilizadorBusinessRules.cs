/*
 * Resolves application users from the database into Utilizador objects and wraps user-related data
 * access calls. The login lookups take a Windows user name, domain and machine name, and the two
 * dispatchers pick a loader by EnumAplication value. Each loader reads the first matching row and
 * copies only its non-null columns onto a new Utilizador. The KAMAELEI loader falls back to a
 * second query and inserts what it finds through InsertKL_Utilizador, then copies access data and
 * may replace AppUser with Nome from kl_Advogados. The NoKL loader attaches the user's settings
 * afterwards, and the remaining methods pass straight through to UtilizadorDataAccess.
 */
using System;
using System.Data;
using OBROTRA.BusinessEntities.Setting;
using OBROTRA.DataAccess.Utilizador;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.BusinessEntities.Utilizador
{
    /// <summary>
    /// Every method is static. SQLExecuteReader and the GetDR* column readers used below come from
    /// BaseBusinessRules.
    /// </summary>
    public class UtilizadorBusinessRules : BaseBusinessRules
    {
        public UtilizadorBusinessRules() { }

        public static DataSet SelectAll()
        {
            return UtilizadorDataAccess.SelectAll();

        }

        public static DataSet SelectAllToLogin()
        {
            return UtilizadorDataAccess.SelectAllToLogin();
        }

        /// <summary>
        /// Returns true only when Existe reports exactly one match, so zero matches and several
        /// matches both give false.
        /// </summary>
        public static Boolean Valida(int utilizadorID, string sSenha)
        {
                int count = UtilizadorDataAccess.Existe(utilizadorID, sSenha);
                if (count == 1)
                    return true;
                return false;
        }

        /// <summary>
        /// Reads every row the reader returns, so with several rows the last non-null value of each
        /// column wins. With no rows, the result carries only the given ID.
        /// </summary>
        public static Utilizador GetUtilizador(int UtilizadorID)
        {
            Utilizador oUser = new Utilizador();
            oUser.IDUtilizador = UtilizadorID;

            using (IDataReader oDataReader = UtilizadorDataAccess.Get(UtilizadorID))
            {

                while (oDataReader.Read())
                {
                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("UtilizadorUser")))
                        oUser.AppUser = oDataReader.GetString(oDataReader.GetOrdinal("UtilizadorUser"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("UtilizadorNome")))
                        oUser.Nome = oDataReader.GetString(oDataReader.GetOrdinal("UtilizadorNome"));

                    // Categoria is read with GetInt32 here but with GetByte in the KAMAELEI
                    // loader, so each query's column type must match the getter that reads it.
                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("Categoria")))
                        oUser.Categoria = oDataReader.GetInt32(oDataReader.GetOrdinal("Categoria"));
                }
            }
            return oUser;

        }

        /// <summary>
        /// Every EnumAplication value, listed or not, goes to GetByLoginDomainNoKL, so appName does
        /// not change the result.
        /// </summary>
        public static Utilizador GetByLoginDomain(string sWinUser, string sDomain, string sMachineName, EnumAplication appName)
        {
            switch (appName)
            {
                case EnumAplication.SS:
                case EnumAplication.RC:
                case EnumAplication.FO:
                case EnumAplication.SGF:
                case EnumAplication.CB:
                case EnumAplication.FA:
                    return GetByLoginDomainNoKL(sWinUser, sDomain, sMachineName);
                default:
                    return GetByLoginDomainNoKL(sWinUser, sDomain, sMachineName);
            }
        }
        

        /// <summary>
        /// KL uses the KAMAELEI loader, and PC or EH use GetByLoginDomainNoKG. MW, KJ and WEB throw
        /// NotImplementedException, and any other value returns null, which callers must handle.
        /// </summary>
        public static Utilizador GetByLoginDomainKG(string sWinUser, string sDomain, string sMachineName, EnumAplication appName)
        {
            switch (appName)
            {
                case EnumAplication.KL:
                    return GetByLoginDomainKAMAELEI(sWinUser);
                case EnumAplication.MW:
                    throw new NotImplementedException();
                case EnumAplication.KJ:
                    throw new NotImplementedException();
                case EnumAplication.PC:
                case EnumAplication.EH:
                    return GetByLoginDomainNoKG(sWinUser, sDomain, sMachineName);
                case EnumAplication.WEB:
                    throw new NotImplementedException();
                default:
                    return null;
            }
        }


        
        /// <summary>
        /// Tries GetByLoginDomainHybridKL first. When it returns no row, it reads
        /// GetByLoginDomainKAMAELEI instead and inserts that row through InsertKL_Utilizador. Only
        /// sWinUser is used; the insert receives WinUser from it.
        /// </summary>
        public static Utilizador GetByLoginDomainKAMAELEI(string sWinUser)
        {
            Utilizador oUser = new Utilizador();
            oUser.WinUser = sWinUser;
            using (IDataReader oDataReader = UtilizadorDataAccess.GetByLoginDomainHybridKL(sWinUser))
            {
                if (oDataReader.Read())
                {
                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("UtilizadorUser")))
                        oUser.AppUser = oDataReader.GetString(oDataReader.GetOrdinal("UtilizadorUser"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("utilizadorID")))
                        oUser.IDUtilizador = oDataReader.GetInt32(oDataReader.GetOrdinal("utilizadorID"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("UtilizadorNome")))
                        oUser.Nome = oDataReader.GetString(oDataReader.GetOrdinal("UtilizadorNome"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("Advogado")))
                        oUser.Advogado = oDataReader.GetBoolean(oDataReader.GetOrdinal("Advogado"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("AdvogadoID")))
                        oUser.IDAdvogado = oDataReader.GetInt32(oDataReader.GetOrdinal("AdvogadoID"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("Categoria")))
                        oUser.Categoria = Convert.ToInt32(oDataReader.GetByte(oDataReader.GetOrdinal("Categoria")));
                }
                else
                {
                    using (IDataReader oDataReaderHybrid = UtilizadorDataAccess.GetByLoginDomainKAMAELEI(sWinUser))
                    {
                        if (oDataReaderHybrid.Read())
                        {
                            if (!oDataReaderHybrid.IsDBNull(oDataReaderHybrid.GetOrdinal("UtilizadorUser")))
                                oUser.AppUser = oDataReaderHybrid.GetString(oDataReaderHybrid.GetOrdinal("UtilizadorUser"));

                            if (!oDataReaderHybrid.IsDBNull(oDataReaderHybrid.GetOrdinal("utilizadorID")))
                                oUser.IDUtilizador = oDataReaderHybrid.GetInt32(oDataReaderHybrid.GetOrdinal("utilizadorID"));

                            if (!oDataReaderHybrid.IsDBNull(oDataReaderHybrid.GetOrdinal("UtilizadorNome")))
                                oUser.Nome = oDataReaderHybrid.GetString(oDataReaderHybrid.GetOrdinal("UtilizadorNome"));

                            if (!oDataReaderHybrid.IsDBNull(oDataReaderHybrid.GetOrdinal("Advogado")))
                                oUser.Advogado = oDataReaderHybrid.GetBoolean(oDataReaderHybrid.GetOrdinal("Advogado"));

                            if (!oDataReaderHybrid.IsDBNull(oDataReaderHybrid.GetOrdinal("AdvogadoID")))
                                oUser.IDAdvogado = oDataReaderHybrid.GetInt32(oDataReaderHybrid.GetOrdinal("AdvogadoID"));

                            if (!oDataReaderHybrid.IsDBNull(oDataReaderHybrid.GetOrdinal("Categoria")))
                                oUser.Categoria = Convert.ToInt32(oDataReaderHybrid.GetByte(oDataReaderHybrid.GetOrdinal("Categoria")));

                            // Fields not read above, such as Senha, Email, Observacoes, Contacto,
                            // Entrada and MudaPwd, are sent with whatever a new Utilizador holds.
                            // The argument order must match InsertKL_Utilizador's parameters.
                            UtilizadorDataAccess.InsertKL_Utilizador(oUser.AppUser, oUser.Nome, oUser.Senha, oUser.Categoria, oUser.Email, oUser.Observacoes, oUser.Contacto,
                                                                       oUser.IDUtilizador, oUser.Advogado, oUser.IDAdvogado, oUser.Entrada, oUser.MudaPwd, oUser.WinUser, 0, "");
                        }
                    }

                }
            }

            // Runs whether or not either query found a row, using the IDUtilizador and Nome
            // gathered so far.
            UtilizadorDataAccess.CopyUserAccessToSQL(oUser.IDUtilizador, oUser.Nome);

            // When the user is flagged Advogado and has a positive IDAdvogado, AppUser is
            // overwritten with Nome from kl_Advogados. With several rows, the last non-null one
            // wins.
            if (oUser.Advogado && oUser.IDAdvogado > 0)
            {
                using (IDataReader oDataReader2 = BaseBusinessRules.SQLExecuteReader("Select Nome from kl_Advogados where AdvogadoID =" + oUser.IDAdvogado.ToString()))
                {

                    while (oDataReader2.Read())
                    {
                        if (!oDataReader2.IsDBNull(oDataReader2.GetOrdinal("Nome")))
                            oUser.AppUser = oDataReader2.GetString(oDataReader2.GetOrdinal("Nome"));
                    }
                }
            }

            return oUser;
        }
        

        /// <summary>
        /// Maps the login query's column names onto Utilizador: LoginApp to AppUser, IDUser to
        /// IDUtilizador, IDEntity to IDAdvogado and IDProfileSetup to IDProfile. Only the first row
        /// is used.
        /// </summary>
        public static Utilizador GetByLoginDomainNoKL(string sWinUser, string sDomain, string sMachineName)
        {
            Utilizador oUser = new Utilizador();
            oUser.WinUser = sWinUser;

            using (IDataReader oDataReader = UtilizadorDataAccess.GetByLoginDomain(sWinUser, sDomain, sMachineName))
            {
                if (oDataReader.Read())
                {
                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("LoginApp")))
                        oUser.AppUser = oDataReader.GetString(oDataReader.GetOrdinal("LoginApp"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("IDUser")))
                        oUser.IDUtilizador = oDataReader.GetInt32(oDataReader.GetOrdinal("IDUser"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("Name")))
                        oUser.Nome = oDataReader.GetString(oDataReader.GetOrdinal("Name"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("IDEntity")))
                        oUser.IDAdvogado = oDataReader.GetInt32(oDataReader.GetOrdinal("IDEntity"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("IDUserSession")))
                        oUser.IDUserSession = oDataReader.GetInt32(oDataReader.GetOrdinal("IDUserSession"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("IDProfileSetup")))
                        oUser.IDProfile = oDataReader.GetInt32(oDataReader.GetOrdinal("IDProfileSetup"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("EntitySigla")))
                        oUser.EntitySigla = oDataReader.GetString(oDataReader.GetOrdinal("EntitySigla"));

                    oUser.CheckUser = GetDRString(oDataReader, "CheckUser");
                    oUser.CreateDate = GetDRDate(oDataReader, "CreateDate");
                    oUser.Setup = GetDRBoolean(oDataReader, "Setup");
                    oUser.IDLanguage = GetDRInt32(oDataReader, "IDLanguage");
                    oUser.LoginDomain = GetDRString(oDataReader, "LoginDomain");
                    oUser.Domain = GetDRString(oDataReader, "Domain");

                    // A null AllowCollectData leaves AllowCollectData unset and makes
                    // ShowReportToUsage true. Any stored value, true or false, makes
                    // ShowReportToUsage false.
                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("AllowCollectData")))
                    {
                        oUser.AllowCollectData = oDataReader.GetBoolean(oDataReader.GetOrdinal("AllowCollectData"));
                        oUser.ShowReportToUsage = false;
                    }
                    else
                        oUser.ShowReportToUsage = true;
                    
                    oUser.SaveAllFilesKL = GetDRBoolean(oDataReader, "SaveAllFilesKL");
                    oUser.IsActive = GetDRBoolean(oDataReader, "IsActive");
                    oUser.IsWebUserOnly = GetDRBoolean(oDataReader, "IsWebUser");
                }
            }

            // Runs even when no row was found, in which case it uses whatever IDUtilizador the new
            // object holds.
            LoadUserSettings(oUser);

            return oUser;
        }

        /// <summary>
        /// Settings is replaced by a new collection before reading, so repeated calls do not pile
        /// up entries. Rows with a null SettingKey are skipped.
        /// </summary>
        static void LoadUserSettings(Utilizador myUser)
        {
            // Any exception is swallowed, which leaves Settings holding the entries added before
            // the failure.
            try
            {
                myUser.Settings = new SettingCollection();

                using (IDataReader oDataReader = UtilizadorDataAccess.LoadUserSettings(myUser.IDUtilizador))
                {
                    while (oDataReader.Read())
                    {
                        if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("SettingKey")))
                        {
                            Setting.Setting setting = new Setting.Setting();
                            setting.Key = GetDRString(oDataReader, "SettingKey");
                            // The first key not named in EnumSetting ends the loop, so rows after
                            // it are not loaded.
                            if (!Enum.IsDefined(typeof(EnumSetting), setting.Key))
                                break;

                            setting.IDSetting = GetDRInt32(oDataReader, "IDKSISetting");
                            setting.Value = GetDRString(oDataReader, "Value");
                            // Enum.Parse ignores case here, but the IsDefined check above is
                            // case-sensitive, so only exact-case names reach this line.
                            setting.Setting = (EnumSetting)Enum.Parse(typeof(EnumSetting), setting.Key, true);
                            myUser.Settings.Add(setting);
                        }
                    }
                }
            }
            catch { }
        }

        public static void SaveUserSettings(int IDKSISetting, int IDUser, string Value)
        {
            UtilizadorDataAccess.SaveUserSettings(IDKSISetting, IDUser, Value);
        }
        
        /// <summary>
        /// Uses the same mapping as GetByLoginDomainNoKL for its first five fields, but reads from
        /// the KG query. It sets no other fields and loads no settings.
        /// </summary>
        public static Utilizador GetByLoginDomainNoKG(string sWinUser, string sDomain, string sMachineName)
        {
            Utilizador oUser = new Utilizador();
            oUser.WinUser = sWinUser;
            using (IDataReader oDataReader = UtilizadorDataAccess.GetByLoginDomainKG(sWinUser, sDomain, sMachineName))
            {
                if (oDataReader.Read())
                {
                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("LoginApp")))
                        oUser.AppUser = oDataReader.GetString(oDataReader.GetOrdinal("LoginApp"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("IDUser")))
                        oUser.IDUtilizador = oDataReader.GetInt32(oDataReader.GetOrdinal("IDUser"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("Name")))
                        oUser.Nome = oDataReader.GetString(oDataReader.GetOrdinal("Name"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("IDEntity")))
                        oUser.IDAdvogado = oDataReader.GetInt32(oDataReader.GetOrdinal("IDEntity"));

                    if (!oDataReader.IsDBNull(oDataReader.GetOrdinal("IDUserSession")))
                        oUser.IDUserSession = oDataReader.GetInt32(oDataReader.GetOrdinal("IDUserSession"));
                }
            }
            return oUser;
        }

        public static void LogoutUser(int IDUserSession)
        {
            UtilizadorDataAccess.LogoutUser(IDUserSession);
        }

        public static IDataReader GetEmailUser(int IDUser)
        {
            return UtilizadorDataAccess.GetEmailUser(IDUser);
        }

        public static Boolean UserExistsAtLocalDB(int IDUser, string Name, int IDEntity)
        {
            return UtilizadorDataAccess.ExistsUserAtLocalDB(IDUser, Name, IDEntity);
        }

        /// <summary>
        /// Sends null for several positional arguments and passes Profile as its int value. The
        /// argument order must match InsertUserAtLocalDB's parameter list.
        /// </summary>
        public static bool InsertUserAtLocalDB(Utilizador utilizador)
        {
            return UtilizadorDataAccess.InsertUserAtLocalDB(utilizador.IDUtilizador, utilizador.IDLanguage, utilizador.IDAdvogado, utilizador.Nome, utilizador.AppUser, utilizador.WinUser, 
                                                        null, utilizador.Contacto, utilizador.Email, utilizador.Observacoes, utilizador.Senha, null, null, null, null, utilizador.CreateDate, null, 
                                                        utilizador.Setup, (int)utilizador.Profile, utilizador.CheckUser, utilizador.AllowCollectData, utilizador.IsActive);
        }
    
        /// <summary>
        /// Returns true for one or more access rows, unlike Valida, which requires exactly one.
        /// </summary>
        public static bool TemAcesso(int utilizadorID, int empresaID)
        {
            if (UtilizadorDataAccess.TemAcesso(utilizadorID, empresaID) >= 1)
                return true;
            return false;
        }
    }
}
