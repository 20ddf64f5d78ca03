/*
 * Reads and changes object permissions for users and profiles, and answers whether a user may see,
 * enable or read-only use an object. The answers come from a static in-memory cache keyed by user,
 * object name and company; each entry is fetched from the data layer again once it is over five
 * minutes old. The any-company checks try the company-independent entry first, which uses company
 * id -1. Only if that fails do they walk the user's companies, kept in a one-user static cache.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.User;
using OBROTRA.BusinessEntities.Entidades;

using OBROTRA.Util;
using OBROTRA.DataAccess.Pemission;

namespace OBROTRA.BusinessEntities.Permission
{
	/// <summary>
	/// All members are static, and the caches below are shared by every caller in the process.
	/// </summary>
	public class PermissionBusinessRules : BaseBusinessRules
	{        
        public static DataSet GetPermissionsByModuleIDAndUserID(int iIDModule, int iIDUser, int idCompany)
        {            
            DataSet oDataSet = PermissionDataAccess.GetPermissionsByModuleIDAndUserID(iIDModule, iIDUser, idCompany);            
            // The DataSet returned by DBUtils.DSTranslate replaces the one from the data layer,
            // called with table Object and columns IDObject and Name; the three Get methods below
            // do the same.
            oDataSet = DBUtils.DSTranslate(oDataSet, "Object", "IDObject", "Name");
            return oDataSet;
        }        

        public static DataSet GetPermissionsByModuleIDAndProfileID(int iIDModule, int iIDProfile, int idCompany)
        {
            DataSet oDataSet = PermissionDataAccess.GetPermissionsByModuleIDAndProfileID(iIDModule, iIDProfile, idCompany);            
            oDataSet = DBUtils.DSTranslate(oDataSet, "Object", "IDObject", "Name");
            return oDataSet;
        }

        public static DataSet GetPermissionsByObjectIDAndUserID(int iIDObject, int iIDUser, int idCompany)
        {            
            DataSet oDataSet = PermissionDataAccess.GetPermissionsByObjectIDAndUserID(iIDObject, iIDUser, idCompany);
            oDataSet = DBUtils.DSTranslate(oDataSet, "Object", "IDObject", "Name");
            return oDataSet;
        }

        public static DataSet GetPermissionsByObjectIDAndProfileID(int iIDObject, int iIDProfile, int idCompany)
        {            
            DataSet oDataSet = PermissionDataAccess.GetPermissionsByObjectIDAndProfileID(iIDObject, iIDProfile, idCompany);
            oDataSet = DBUtils.DSTranslate(oDataSet, "Object", "IDObject", "Name");
            return oDataSet;
        }

        public static void DenyUserAccess(int iIDUser, int iIDObject, string sPermissionType, int iLoggedUser, int idCompany)
        {
            PermissionDataAccess.DenyUserAccess(iIDUser, iIDObject, sPermissionType, iLoggedUser, idCompany);
        }

        /// <summary>
        /// boUpdateUserPermission is forwarded unchanged; what it updates is decided in
        /// PermissionDataAccess.
        /// </summary>
        public static void DenyProfileAccess(int iIDProfile, int iIDObject, string sPermissionType, int iLoggedUser, bool boUpdateUserPermission, int idCompany)
        {
            PermissionDataAccess.DenyProfileAccess(iIDProfile, iIDObject, sPermissionType, iLoggedUser, boUpdateUserPermission, idCompany);
        }

        public static void AllowUserAccess(int iIDUser, int iIDObject, string sPermissionType, int iLoggedUser, int idCompany)
        {
            PermissionDataAccess.AllowUserAccess(iIDUser, iIDObject, sPermissionType, iLoggedUser, idCompany);
        }

        public static void AllowProfileAccess(int iIDProfile, int iIDObject, string sPermissionType, int iLoggedUser, bool boUpdateUserPermission, int idCompany)
        {
            PermissionDataAccess.AllowProfileAccess(iIDProfile, iIDObject, sPermissionType, iLoggedUser, boUpdateUserPermission, idCompany);
        }

        /// <summary>
        /// Shared cache of permission checks. Entries are added by GetUserPermission but never
        /// removed here, so it grows by one entry for each new user, object and company triple.
        /// </summary>
        public static List<objUserPermission> ListUserPermission = new List<objUserPermission>();

        public static bool HasVisiblePermission(string sObjectName, int iIDUser)
        {
            // Company -1 marks the company-independent check, which is cached separately from
            // per-company entries.
            return GetUserPermission(sObjectName, iIDUser, -1).Visible;
        }

        public static bool HasEnablePermission(string sObjectName, int iIDUser)
        {
            return GetUserPermission(sObjectName, iIDUser, -1).Enable;
        }

        /// <summary>
        /// Holds the companies of the last user that reached GetCompanies. It is reloaded when a
        /// different user is passed.
        /// </summary>
        private static List<int> listCompanies = null;
        /// <summary>
        /// Starts at 0; the null check in GetCompanies forces a first load even when the first user
        /// id passed is 0.
        /// </summary>
        private static int listCompaniesUser;

        public static bool HasVisiblePermissionAnyCompany(string sObjectName, int iIDUser)
        {
            // Checks the -1 entry first and returns at once when it grants visibility, without
            // loading any company list.
            if (GetUserPermission(sObjectName, iIDUser, -1).Visible)
                return true;
            else
            {
                bool bHasPermission = false;
                List<int> list = GetCompanies(iIDUser);                
                // Stops at the first company that grants visibility. An empty company list gives
                // false, and every company checked adds or refreshes its own cache entry.
                foreach (int iIDCompany in list)
                {
                    bHasPermission = GetUserPermission(sObjectName, iIDUser, iIDCompany).Visible;
                    if (bHasPermission)
                        break;
                }
                return bHasPermission;
            }
        }

        public static bool HasEnablePermissionAnyCompany(string sObjectName, int iIDUser)
        {
            // Same order as the visible check: the -1 entry first, then each company until one
            // grants Enable.
            if (GetUserPermission(sObjectName, iIDUser, -1).Enable)
                return true;
            else
            {
                bool bHasPermission = false;
                List<int> list = GetCompanies(iIDUser);                
                foreach (int iIDCompany in list)
                {
                    bHasPermission = GetUserPermission(sObjectName, iIDUser, iIDCompany).Enable;
                    if (bHasPermission)
                        break;
                }
                return bHasPermission;
            }
        }

        /// <summary>
        /// The stored list is returned only when it was built for the same iIDUser; otherwise it
        /// is reloaded for that user.
        /// </summary>
        private static List<int> GetCompanies(int iIDUser)
        {
            // Only one user's list is kept; alternating between two users reloads the list on
            // every switch.
            if (listCompanies == null || listCompaniesUser != iIDUser)
            {
                // The true flag is passed on to EntityBusinessRules.GetAllCompanyIDs unchanged.
                listCompanies = EntityBusinessRules.GetAllCompanyIDs(true, iIDUser);
                listCompaniesUser = iIDUser;
            }
            return listCompanies;
        }

        public static bool HasReadOnlyPermission(string sObjectName, int iIDUser)
        {
            return GetUserPermission(sObjectName, iIDUser, -1).ReadOnly;
        }

        /// <summary>
        /// Returns the cached entry for this user, object name and company, refreshing it when
        /// stale. Name matching is exact and case-sensitive, so differently cased names get
        /// separate entries.
        /// </summary>
        private static objUserPermission GetUserPermission(string sObjectName, int iIDUser, int iIDCompany)
        {
            bool bRecheck = false;
            bool bCreateUserPermission = false;
            objUserPermission oUserPermission = ListUserPermission.Find(
                delegate(objUserPermission p)
                {
                    return p.IDUser == iIDUser && p.ObjectCode == sObjectName && p.IDCompany == iIDCompany;
                }
            );
            if (oUserPermission != null)
            {
                DateTime dtNow = DateTime.Now;
                TimeSpan time = DateTime.Now.Subtract(oUserPermission.LastTimeChecked);
                // Stale means strictly more than five minutes: an entry checked at 10:00 is
                // refreshed by a call at 10:06 (6 minutes), but not by one at exactly 10:05 (5
                // minutes).
                if (time.TotalMinutes > 5)
                    bRecheck = true;
            }

            if (oUserPermission == null)
            {
                oUserPermission = new objUserPermission();
                oUserPermission.ObjectCode = sObjectName;
                oUserPermission.IDUser = iIDUser;
                oUserPermission.IDCompany = iIDCompany;
                bCreateUserPermission = true;
            }

            // A refresh queries Enable, Visible and ReadOnly again and stamps the current time, so
            // all three flags expire together.
            if (bRecheck || bCreateUserPermission)
            {
                oUserPermission.Enable = PermissionDataAccess.HasEnablePermission(sObjectName, iIDUser, iIDCompany);
                oUserPermission.Visible = PermissionDataAccess.HasVisiblePermission(sObjectName, iIDUser, iIDCompany);
                oUserPermission.ReadOnly = PermissionDataAccess.HasReadOnlyPermission(sObjectName, iIDUser, iIDCompany);
                oUserPermission.LastTimeChecked = DateTime.Now;
                // Only new entries are added. A refreshed entry is the object already in the list,
                // so updating its fields updates the cache without adding a duplicate.
                if (bCreateUserPermission)
                    ListUserPermission.Add(oUserPermission);
            }

            return oUserPermission;
        }

        /// <summary>
        /// Goes straight to the data layer each time, without using or updating ListUserPermission.
        /// </summary>
        public static bool UserPermissionCheck(string sObjectName, int iIDUser)
        {
            return PermissionDataAccess.UserPermissionCheck(sObjectName, iIDUser);
        }
	}
}
