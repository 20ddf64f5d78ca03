using OBROTRA.DataAccess.Module;
using System.Data;
using System.Linq;

namespace OBROTRA.BusinessEntities.Module
{
    /// <summary>
    /// Thin pass-through to ModuleDataAccess. The returned readers belong to the caller, who must
    /// dispose them.
    /// </summary>
    public class ModuleBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Load Modules Structure from DataBase
        /// </summary>
        /// <returns></returns>
        public static IDataReader LoadModulesStructure()
        {
            return ModuleDataAccess.LoadModulesStructure();
        }

        /// <summary>
        /// Loads Forms Strucuture from DataBase
        /// </summary>
        /// <returns></returns>
        public static IDataReader LoadFormsStructure()
        {
            return ModuleDataAccess.LoadFormsStructure();       
        }

        /// <summary>
        /// Update an given module state CurrentActive/Inactive
        /// </summary>
        public static void UpdateModule(string sModuleKey, bool bActive)
        {
            // Writes the active or inactive state for the module identified by sModuleKey.
            ModuleDataAccess.UpdateModule(sModuleKey, bActive);
        }
        /// <summary>
        /// Checks whether the given object is shown by company
        /// </summary>
        public static bool ShowByCompany(int idObject)
        {
            return ModuleDataAccess.ShowByCompany(idObject);
        }
    }
}
