/*
 * Holds shared string constants: configuration key names for database connections, each paired
 * with a default database name, plus a folder name and a SQL parameter name.
 */
namespace OBROTRA.Util
{
	public static class Constants
	{
        #region AppConfiguration - Connection Databases

        /// <summary>
        /// Each APPCONFIG_KEY_ constant pairs with the APPCONFIG_DEFAULT_ constant that has the
        /// same suffix below.
        /// </summary>
        public const string APPCONFIG_KEY_DBKSI = "DBKSI";
        public const string APPCONFIG_KEY_DBConfig = "DBConfig";
		public const string APPCONFIG_KEY_DBKALERTS = "DBKALERTS";
		public const string APPCONFIG_KEY_DBKCONSOLE = "DBKCONSOLE";
		public const string APPCONFIG_KEY_DBKSMS = "DBKSMS";
		public const string APPCONFIG_KEY_DBKGest = "DBKGest";
		public const string APPCONFIG_KEY_DBKGMaster = "DBKGMaster";

        public const string APPCONFIG_DEFAULT_DBKSI = "OBROTRA01";
        public const string APPCONFIG_DEFAULT_DBConfig = "FensatiaSI";
		public const string APPCONFIG_DEFAULT_DBKALERTS = "KALERTS";
		public const string APPCONFIG_DEFAULT_DBKCONSOLE = "KCONSOLE";
		public const string APPCONFIG_DEFAULT_DBKSMS = "KSMS";
		public const string APPCONFIG_DEFAULT_DBKGest = "FensatiaGest002";
		/// <summary>
		/// KImport is the only default in this class without a matching APPCONFIG_KEY_ constant.
		/// </summary>
		public const string APPCONFIG_DEFAULT_KIMPORT = "KImport";
		public const string APPCONFIG_DEFAULT_DBKGMaster = "FensatiaGestMaster";
		#endregion


		public const string FOLDER_CONTRACT = "Contract";

		public const string MAPASQL_PARAMETER_COUNTONLY = "@prmCountOnly";

	}
}
