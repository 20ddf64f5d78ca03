/*
 * Passes calls straight through to LocalizationDataAccess: a localization path looked up by
 * localization ID or by folder ID, and the full list as a DataSet. The nullable IDs are forwarded
 * unchanged, so any handling of null belongs to the data-access layer.
 */
using System.Data;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Localization
{
    using DataAccess = OBROTRA.DataAccess.Localization;

	/// <summary>
	/// Summary description for LocalizationBusinessRules.
	/// </summary>
	public class LocalizationBusinessRules : BaseBusinessRules
	{
		/// <summary>
		/// The empty constructor holds no state; every other member is static.
		/// </summary>
		public LocalizationBusinessRules()
		{
		}

        #region GetLocalizationPath
		public static string GetLocalizationPath(int? IDKLLocalization)
		{
            return DataAccess.LocalizationDataAccess.GetLocalizationPath(IDKLLocalization);
		}
		#endregion

		#region GetLocalizationPathByFolder
		public static string GetLocalizationPathByFolder(int? IDKLFolder)
		{
            return DataAccess.LocalizationDataAccess.GetLocalizationPathByFolder(IDKLFolder);
        }
		#endregion

        public static DataSet GetAll()
        {
            return DataAccess.LocalizationDataAccess.GetAll();
        }
    }
}
