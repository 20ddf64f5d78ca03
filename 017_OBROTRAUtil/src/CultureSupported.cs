using System;
using System.Globalization;
using System.Threading;

using OBROTRA.Util;

namespace OBROTRA.Util
{
	/// <summary>
	/// Esta classe tem as funcoes de carregar a cultura a utilizar no sistema.
	/// </summary>
	public sealed class CultureSupported
	{
		/// <summary>
		/// Carregar a cultura a utilizar no sistema.
		/// </summary>
		/// <returns>CultureInfo</returns>		
		public static CultureInfo GetStartCultureInfo()
		{
			return GetStartCultureInfo(UserSettingsManager.GetUserSetting("CurrentCulture"));
		}

		/// <summary>
		/// Carregar a cultura a utilizar no sistema.
		/// </summary>
		/// <returns>CultureInfo</returns>		
		public static CultureInfo GetStartCultureInfoFromConfigFile()
		{
			string sCurrentCulture = AppConfigManager.GetConfigIfExists("CurrentCulture");
			// When the setting is missing, pt-PT is written to the config file so later starts
			// read the same value.
			if (sCurrentCulture.Equals(string.Empty))
			{				
				AppConfigManager.AddAppConfigSettings("CurrentCulture", "pt-PT");				
				sCurrentCulture = "pt-PT";
			}
			return GetStartCultureInfo(sCurrentCulture);
		}

		/// <summary>
		/// Carregar a cultura a utilizar no sistema.
		/// </summary>
		/// <returns>CultureInfo</returns>		
		public static CultureInfo GetStartCultureInfo(string sCurrentCulture)
		{
			if (string.IsNullOrEmpty(sCurrentCulture))
			{
				// A culture name shorter than two characters, such as the invariant culture's
				// empty name, makes Substring throw.
				string language = System.Globalization.CultureInfo.CurrentUICulture.ToString().Substring(0,2);
				switch (language)
				{
					case ("pt"):
						sCurrentCulture = "pt-PT";
						break;
					case ("en"):
						sCurrentCulture = "en-US";
						break;
					case ("fr"):
						sCurrentCulture = "fr-FR";
						break;
					case ("zh"):
						// Chinese always maps to zh-MO, whatever region the system uses.
						sCurrentCulture = "zh-MO";
						break;
					case ("es"):
						sCurrentCulture = "es-ES";
						break;
					default:
						sCurrentCulture = "pt-PT";
						break;
				}
			}
			// CreateSpecificCulture turns a neutral name into a specific one, e.g. "en" becomes
			// "en-US". An unknown name throws.
			return System.Globalization.CultureInfo.CreateSpecificCulture(sCurrentCulture);
		}

		/// <summary>
		/// Define a cultura a utilizar no sistema.
		/// </summary>
		/// <returns>void</returns>		
		public static void SetStartCultureInfo(string sCultureInfo)
		{
			if(string.IsNullOrEmpty(sCultureInfo))
			{
				sCultureInfo = "pt-PT";
			}
			// Tries up to five times, one second apart, and rethrows the error from the fifth
			// failed attempt.
			for(int i = 0; i < 5; i ++)
			{
				try
				{
			
					UserSettingsManager.SaveUserSetting("CurrentCulture", sCultureInfo);
					// Setting i to 5 ends the loop after a successful save.
					i = 5;
				}
				catch(Exception)
				{
					if(i >= 4)
					{
						throw;
					}
					Thread.Sleep(1000);
				}
			}
		}	
	}
}
