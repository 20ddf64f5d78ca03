/*
 * Authenticates users and protects user records with a checksum kept in CheckUser. The checksum is
 * computed from the ID, creation date, setup flag, name, active flag and web-only flag. Insert and
 * update recompute the checksum before saving. A login by Windows user and domain first refreshes
 * the checksums of the users returned for checksum setting. It then rejects inactive users,
 * web-only users outside the web applications, and records whose checksum no longer matches,
 * marking each rejection by setting IDUtilizador to -1 on the returned object.
 */
using System;
using System.Collections.Generic;

using OBROTRA.BusinessEntities.Utilizador;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessObjects.User;
using OBROTRA.BusinessEntities.User;

namespace OBROTRA.BusinessComponents.Security
{
    public class User
    {
        public User()
        {
        }

        public static bool Autenticate(int utilizadorID, string sSenha)
        {
            return UtilizadorBusinessRules.Valida(utilizadorID, sSenha);
        }

        public static void UpdateUser(objUser myUser, int iIDUser)
        {
            // The checksum uses the record's own iIDUser, which must hold a value or .Value
            // throws; the iIDUser argument is only passed on to UpdateUser.
            myUser.CheckUser = calculateCheckUser(myUser.iIDUser.Value, myUser.CreateDate, myUser.bSetup, myUser.sName, myUser.IsActive, myUser.IsWebUserOnly);
            myUser.ModifyDate = DateTime.Now;

            UserBusinessRules.UpdateUser(myUser, iIDUser);
        }

        public static void InsertUser(objUser myUser, int iIDUser)
        {
            // CreateDate is set before inserting because the checksum computed after the insert
            // depends on it.
            myUser.CreateDate = DateTime.Now;

            // The checksum needs the new ID, so the record is saved twice: the insert returns the
            // ID, and the update below stores the checksum.
            myUser.iIDUser = UserBusinessRules.InsertUser(myUser, iIDUser);

            myUser.CheckUser = calculateCheckUser(myUser.iIDUser.Value, myUser.CreateDate, myUser.bSetup, myUser.sName, myUser.IsActive, myUser.IsWebUserOnly);

            UserBusinessRules.UpdateUser(myUser, -1);
        }

        public static Utilizador GetByLoginDomain(string sWinUser, string sDomain, string sMachineName, EnumAplication appName)
        {
            // Refreshes checksums for the users that GetAllUsersToSetCheckUser returns before this
            // login is checked.
            setAllCheckUser();

            var resultado = UtilizadorBusinessRules.GetByLoginDomain(sWinUser, sDomain, sMachineName, appName);

            //Se o utilizador nao estiver activo, nao permite utilizar o software.
            if (!resultado.IsActive)
            {
                resultado.IDUtilizador = -1;
                return resultado;
            }

            // Web-only users may use only the six listed applications; any other application gets
            // ID -1.
            if (resultado.IsWebUserOnly)
                switch (appName)
                {
                    case EnumAplication.EdocClientWebLogin:
                    case EnumAplication.EdocCorporateWebLogin:
                    case EnumAplication.Webkamae:
                    case EnumAplication.EToTeams:
                    case EnumAplication.GTResponsive:
                    case EnumAplication.ToTeams:
                        break;
                    default:
                        resultado.IDUtilizador = -1;
                        return resultado;
                }

            // Any change to one of the six inputs made outside these methods leaves the stored
            // checksum mismatched, so the login returns ID -1.
            if (resultado.CheckUser == calculateCheckUser(resultado.IDUtilizador, resultado.CreateDate, resultado.Setup, resultado.Nome, resultado.IsActive, resultado.IsWebUserOnly))
                return resultado;
            else
            {
                resultado.IDUtilizador = -1;
                return resultado;
            }
        }

        /// <summary>
        /// Integer sum divided by the number of characters in the ID's string. Example: ID 5,
        /// Year*Month*Day of 4040, setup and active true, web-only false, name length 3. That gives
        /// 5 + 4040 + (1+15) + 20200 + (1+15) + (0+15) = 24292, divided by 1, returning "24292".
        /// </summary>
        private static string calculateCheckUser(int idUser, DateTime createDate, bool setup, string name, bool isActive, bool isWebUserOnly)
        {
            string checkUser =
                                (((idUser +
                                    (createDate.Year * createDate.Month * createDate.Day) +
                                ((setup == true ? 1 : 0) + (name.Length * idUser)) +
                                 (idUser * (createDate.Year * createDate.Month * createDate.Day)) +
                                 ((isActive == true ? 1 : 0) + (name.Length * idUser)) +
                                 ((isWebUserOnly == true ? 1 : 0) + (name.Length * idUser))) / idUser.ToString().Length)).ToString();
            return checkUser;
        }

        private static void setAllCheckUser()
        {
            List<objUser> userList = UserBusinessRules.GetAllUsersToSetCheckUser();

            // Nothing is written for an empty list; otherwise every checksum is recomputed in
            // memory and all of them are saved in one call.
            if (userList.Count > 0)
            {
                userList.ForEach(myUser =>
                {
                    myUser.CheckUser = calculateCheckUser(myUser.iIDUser.Value, myUser.CreateDate, myUser.bSetup, myUser.sName, myUser.IsActive, myUser.IsWebUserOnly);
                });
                UserBusinessRules.SetAllUsersCheckUser(userList);
            }
        }

        public static bool TemAcesso(int utilizadorID, int empresaID)
        {
            return UtilizadorBusinessRules.TemAcesso(utilizadorID, empresaID);
        }
    }
}
