/*
 * Holds one language as plain properties: an ID, a description, a HasTranslation flag and a
 * CultureKey string.
 */
using System;

/// <summary>
/// Description of Language.
/// </summary>
namespace OBROTRA.BusinessObjects.Language
{ 
	public class Language
	{
        public int IDLanguage { get; set; }
        public string Description { get; set; }
        public Boolean HasTranslation { get; set; }
        public string CultureKey { get; set; }
    }
}
