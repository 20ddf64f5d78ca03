/*
 * Forwards module operations to ModuleDataAccess: inserting a module, looking up its numeric ID by
 * key, and fetching an activation key for a module key and NIF.
 */
using OBROTRA.DataAccess.License;

namespace OBROTRA.BusinessEntities.License
{
    public class ModuleBusinessRules
    {

        public static void InsertModule(string sModuleKey, string sName, string sDescription)
        {

            ModuleDataAccess.InsertModule(sModuleKey, sName, sDescription);
        }

        public static int GetIDModule(string sModuleKey)
        {

            return ModuleDataAccess.GetIDModule(sModuleKey);
        }


        public static string ActivationKeyGet(string moduleKey, string nif)
        {
            return ModuleDataAccess.ActivationKeyGet(moduleKey, nif);
        }

    }
}
