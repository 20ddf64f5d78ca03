/*
 * Loads company and owning-entity details from EmpresaDataAccess readers and the entity layer into
 * Empresa or EmpresaInfo objects, and passes licensing, module and access checks straight to the
 * data layer. Reader-mapping methods copy each non-null column, so a field keeps its default when
 * its column is null, and with several rows the last row's values win. GetEntityProprietary builds
 * on GetEmpresa(-1), then overwrites name, tax number, country and currency from the proprietary
 * Entity and picks its address by preference. GetEmpresaNC changes ConnectionManager's current
 * database as a side effect before reading the tax number from the options.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using OBROTRA.Util;
using Enums = OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Empresa;

namespace OBROTRA.BusinessEntities.Empresa
{        
    public class EmpresaBusinessRules : BaseBusinessRules
    {
        public EmpresaBusinessRules()
        {
        }

        #region Methods
        public static DataSet SelectAll()
        {
            return EmpresaDataAccess.SelectAll();
        }

        /// <summary>
        /// Builds one EmpresaInfo per reader row; with no rows the list comes back empty.
        /// </summary>
        public static List<EmpresaInfo> getEmpresasInfo()
        {
            List<EmpresaInfo> myEmpresasInfoList = new List<EmpresaInfo>();

            using (IDataReader dr = EmpresaDataAccess.getEmpresasInfo())
            {
                while (dr.Read())
                {
                    EmpresaInfo myEmpresasInfo = new EmpresaInfo();
                    if (!dr.IsDBNull(dr.GetOrdinal("NomeEmpresa")))
                    {
                        myEmpresasInfo.NomeEmpresa = dr.GetString(dr.GetOrdinal("NomeEmpresa"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("NomeBaseDados")))
                    {
                        myEmpresasInfo.NomeBaseDados = dr.GetString(dr.GetOrdinal("NomeBaseDados"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumContribuinte")))
                    {
                       // The tax number is stored after Converter.removeNonNumericCharacter,
                       // unlike GetEmpresa(int), which keeps the NumContribuinte text as read.
                       myEmpresasInfo.NumContribuinte = Converter.removeNonNumericCharacter(dr.GetString(dr.GetOrdinal("NumContribuinte")));
                    }
                    myEmpresasInfoList.Add(myEmpresasInfo);
                }
            }
            return myEmpresasInfoList;
        }

        /// <summary>
        /// Returns an empty string when the company has no rows or only a null EmpresaBaseDados.
        /// </summary>
        public static string GetEmpresaNC(int empresaID)
        {
            String myClientNC = "";
            string myDatabaseName = "";

            using (IDataReader dr = EmpresaDataAccess.Get(empresaID))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("EmpresaBaseDados")))
                    {
                        myDatabaseName = dr.GetString(dr.GetOrdinal("EmpresaBaseDados"));
                    }
                }
            }
            if (myDatabaseName != "")
            {
                // Switches the shared connection manager's current database to this company's
                // before GetNC runs; the switch is not undone before returning.
                ConnectionManager.GetInstance().CurrentDataBase = myDatabaseName;

                myClientNC = OBROTRA.BusinessEntities.Opcoes.OpcoesBusinessRules.GetNC();
            }
            
            return myClientNC;
        }

        public static Empresa GetEmpresa()
        {
            // The parameterless overload reads from GetFromKL, which supplies address and contact
            // columns instead of the EmpresaID-based row.
            return GetEmpresaFromKL();
        }

        public static Empresa GetEmpresa(int empresaID)
        {
            Empresa myEmpresa = new Empresa();
            // Preset so the result keeps the requested ID when no row comes back or EmpresaID is
            // null.
            myEmpresa.IDEmpresa = empresaID;
            using (IDataReader dr = EmpresaDataAccess.Get(empresaID))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("EmpresaNome")))
                    {
                        myEmpresa.EmpresaNome = dr.GetString(dr.GetOrdinal("EmpresaNome"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("EmpresaBaseDados")))
                    {
                        myEmpresa.EmpresaBaseDados = dr.GetString(dr.GetOrdinal("EmpresaBaseDados"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("EmpresaGrupo")))
                    {
                        myEmpresa.EmpresaGrupo = dr.GetInt32(dr.GetOrdinal("EmpresaGrupo"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("EmpresaID")))
                    {
                        myEmpresa.IDEmpresa = dr.GetInt32(dr.GetOrdinal("EmpresaID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumContribuinte")))
                    {
                        myEmpresa.NC = dr.GetString(dr.GetOrdinal("NumContribuinte"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PinId")))
                    {
                        myEmpresa.PinID = dr.GetInt32(dr.GetOrdinal("PinId"));
                    }
                }
            }
            return myEmpresa;
        }

        /// <summary>
        /// Maps the GetFromKL reader's columns onto Empresa; the Contribuinte column fills NC.
        /// </summary>
        private static Empresa GetEmpresaFromKL()
        {
            Empresa myEmpresa = new Empresa();
            using (IDataReader dr = EmpresaDataAccess.GetFromKL())
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("Nome")))
                    {
                        myEmpresa.EmpresaNome = dr.GetString(dr.GetOrdinal("Nome"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Morada")))
                    {
                        myEmpresa.Morada = dr.GetString(dr.GetOrdinal("Morada"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Localidade")))
                    {
                        myEmpresa.Localidade = dr.GetString(dr.GetOrdinal("Localidade"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CodigoPostal")))
                    {
                        myEmpresa.CodigoPostal = dr.GetString(dr.GetOrdinal("CodigoPostal"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CodigoPostalLocalidade")))
                    {
                        myEmpresa.CodigoPostalLocalidade = dr.GetString(dr.GetOrdinal("CodigoPostalLocalidade"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Telefone")))
                    {
                        myEmpresa.Telefone = dr.GetString(dr.GetOrdinal("Telefone"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Fax")))
                    {
                        myEmpresa.Fax = dr.GetString(dr.GetOrdinal("Fax"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("HomePage")))
                    {
                        myEmpresa.HomePage = dr.GetString(dr.GetOrdinal("HomePage"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Email")))
                    {
                        myEmpresa.Email = dr.GetString(dr.GetOrdinal("Email"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Contribuinte")))
                    {
                        myEmpresa.NC = dr.GetString(dr.GetOrdinal("Contribuinte"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Logotipo")))
                    {
                        myEmpresa.Logotipo = dr.GetString(dr.GetOrdinal("Logotipo"));
                    }
                }
            }
            return myEmpresa;
        }

        public static Empresa GetEntityProprietary()
        {
            return GetEntityProprietary(false);
        }

        public static Empresa GetEntityProprietary(bool isOffline)
        {
            if (ConnectionManager.ActualOfflineState == Enums.EnumOfflineStates.Offline)
            {
                isOffline = true;
            }
            else
            {
                isOffline = false;
            }
            Empresa myEmpresa = null;

            // Online, the record starts from GetEmpresa(-1); offline, from a new Empresa, so
            // database-only fields such as EmpresaBaseDados and PinID keep their defaults.
            if (!isOffline)
            {
                myEmpresa = GetEmpresa(-1);
            }
            else
            {
                myEmpresa = new Empresa();

            }

            // The proprietary entity's ID comes from EntityBusinessRules, and after Load its name,
            // VAT number, country and currency overwrite whatever GetEmpresa(-1) had set.
            Entidades.Entity myEntity = new OBROTRA.BusinessEntities.Entidades.Entity();
            myEntity.iIDEntity = OBROTRA.BusinessEntities.Entidades.EntityBusinessRules.GetEntityProprietaryID();
            myEntity.Load();

            myEmpresa.EmpresaNome = myEntity.sName;
            myEmpresa.NC = myEntity.sVATNumber;
            myEmpresa.Pais = myEntity.iIDCountry;
            myEmpresa.MoedaID = myEntity.iIDCurrency;
            // CountryIsPT is worked out by CountryBusinessRules from the entity's country ID, not
            // read from the entity itself.
            myEmpresa.CountryIsPT = OBROTRA.BusinessEntities.Country.CountryBusinessRules.CountryIsPT(myEntity.iIDCountry);
            myEmpresa.Country = myEntity.sCountry;
            myEmpresa.CountryISO = myEntity.CountryISO;

            // Address choice: the address whose ID matches iIDPreferredAddress, otherwise the
            // first of type Leg_Principal; if neither exists, or there are no addresses, the
            // address fields stay as they were.
            if (myEntity.addresses.Count > 0)
            {
                Entidades.Address myAddress1 = myEntity.addresses.Find(myAddr => myAddr.iIDEntityAddress == myEntity.iIDPreferredAddress);
                if (myAddress1 == null)                
                {
                    myAddress1 = myEntity.addresses.Find(myAddr => myAddr.iIDEntityAddressType == (int)Enums.EnumEntityAddressType.Leg_Principal);
                }
                if (myAddress1 != null)
                {
                    myEmpresa.Morada = myAddress1.sAddress;
                    myEmpresa.Localidade = myAddress1.sLocal;
                    myEmpresa.CodigoPostal = myAddress1.sPostalCode;
                    myEmpresa.CodigoPostalLocalidade = myAddress1.sPostalCodeLocal;
                }

            }

            return myEmpresa;
        }

        /// <summary>
        /// Unlike GetEntityProprietary, this starts from an empty Empresa, copies only name, VAT
        /// number, country and currency, and adds the PIN of the company found by the entity's VAT
        /// number.
        /// </summary>
        public static Empresa GetEntityProprietaryWithPin()
        {
            Empresa myEmpresa = new Empresa();

            Entidades.Entity myEntity = new OBROTRA.BusinessEntities.Entidades.Entity();
            myEntity.iIDEntity = OBROTRA.BusinessEntities.Entidades.EntityBusinessRules.GetEntityProprietaryID();
            myEntity.Load();

            myEmpresa.EmpresaNome = myEntity.sName;
            myEmpresa.NC = myEntity.sVATNumber;
            myEmpresa.Pais = myEntity.iIDCountry;
            myEmpresa.MoedaID = myEntity.iIDCurrency;

            using (IDataReader dr = EmpresaDataAccess.GetCompanyByVat(myEntity.sVATNumber))
            {
                // Only the first row is read; with no row PIN keeps its default and the object is
                // returned with the entity fields already set.
                if (dr.Read())
                {
                    myEmpresa.PIN = BaseBusinessRules.GetDRString(dr, "pin");
                }
                else return myEmpresa;
            }
            return myEmpresa;
        }

        /// <summary>
        /// These methods pass their arguments unchanged to EmpresaDataAccess; no checks are made at
        /// this layer.
        /// </summary>
        public static bool ModuleIsActive(String sModuleKey, int iEmpresaID)
        {
            return EmpresaDataAccess.ModuleIsActive(sModuleKey, iEmpresaID);
        }

        public static void UpdateNIFEmpresas()
        {
            EmpresaDataAccess.UpdateNIFEmpresas();
        }

        public static int GetIDEmpresa(string sNIF, string sPIN)
        {
            return EmpresaDataAccess.GetIDEmpresa(sNIF, sPIN);
        }

        public static bool IsNifValid(string sNIF)
        {
            return EmpresaDataAccess.IsNifValid(sNIF);
        }

        public static bool HavePUKValid(string sNIF, string sPIN)
        {
            return EmpresaDataAccess.HavePUKValid(sNIF, sPIN);
        }

        public static DataSet SelectAllCompanies(string sPin)
        {
            return EmpresaDataAccess.SelectAllCompanies(sPin);
        }

        public static string GetDBSetupVersion(int empresaID)
        {
            return EmpresaDataAccess.GetDBSetupVersion(empresaID);
        }

        public static void CheckUtilizadorAcesso(int empresaID, string sPosto, bool bLicenciado)
        {
            EmpresaDataAccess.CheckUtilizadorAcesso(empresaID, sPosto, bLicenciado);
        }

        /// <summary>
        /// Reads NC through the parameterless GetEmpresa; if that throws, the exception is
        /// swallowed and the NC of the freshly constructed Empresa is returned instead.
        /// </summary>
        public static string getNifEmpresa()
        {
            Empresa myEmpresa = new Empresa();            
            try
            {                
                myEmpresa = EmpresaBusinessRules.GetEmpresa();
                return myEmpresa.NC;
            }
            catch (Exception)
            {
                return myEmpresa.NC;
            }            
        }
        #endregion
    }
}
