/*
 * Reads configuration values from the database by key, returning a caller-supplied default when
 * the stored value is empty. It also gathers every key that has a non-empty value into a
 * Hashtable.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Collections;
using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess;
using OBROTRA.DataAccess.Config;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Config
{
	/// <summary>
	/// ConfigBusinessRules
	/// </summary>
	public class ConfigBusinessRules : BaseBusinessRules
	{
		#region Construtor

		public ConfigBusinessRules()
		{
		}

		#endregion

		#region Configs

		public static string GetConfigIfExists(string key)
		{
			// With no default given, a missing or empty value comes back as String.Empty.
			return GetConfigIfExists(key, String.Empty);
		}

		public static string GetConfigIfExists(string key, string defaultValue)
		{
			string dbValue = ConfigDataAccess.GetDBConfigIfExists(key);

			if (dbValue.Equals(String.Empty))
				return defaultValue;

			return dbValue;
		}

		public static Hashtable GetAllConfigIfExists()
		{
			Hashtable configs = new Hashtable();
            
            String temp = "";

			using (IDataReader irdResult = ConfigDataAccess.GetAllConfig())
			{
				while(irdResult.Read())
				{
                    temp = GetDRString(irdResult, "KeyValue");

                    // Keys whose value is null or empty are left out. A repeated KeyName with a
                    // non-empty value makes Hashtable.Add throw.
                    if (!string.IsNullOrEmpty(temp))
					    configs.Add(GetDRString(irdResult, "KeyName"),temp );
				}
			}

			return configs;
		}

		#endregion
	}
}
