/*
 * Configures the inherited IntRefSuggestionMng for folder internal references and loads folder
 * suggestions into it. The constructor sets the translation prefix and the key lists.
 * loadSuggestions fills suggestions, keeps a copy in originalSuggestions, then calls
 * loadSuggestionsList.
 */
using System.Collections.Generic;
using OBROTRA.Util;
using OBROTRA.BusinessEntities.Entidades;
using OBROTRA.BusinessObjects.Suggestion;

namespace OBROTRA.BusinessEntities.Dossier
{
    public class FolderIntRefSuggestionMng : IntRefSuggestionMng
    {

        public FolderIntRefSuggestionMng()
        {

            TRANSLATE_PREFIX = "folderIntRefSuggestion";
            tranlatedKeys = new List<string> { "FolderNr", "FolderNrOnClient", "GlobalIntRefNr6Digit", "AnnualNumberNr5Digit" };
            // Three keys map to themselves, while IntRef maps to an empty string.
            replaceKeys = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("ClientNr", "ClientNr"), new KeyValuePair<string, string>("ClientRef", "ClientRef"), new KeyValuePair<string, string>("Year", "Year"),
                new KeyValuePair<string,string> ("IntRef", string.Empty)
            };
        }

        public void loadSuggestions()
        {
            suggestions = OBROTRA.BusinessEntities.Folder.FolderBusinessRules.LoadFolderIntRefSuggestions();
            // Building a new list means later changes to the suggestions list leave
            // originalSuggestions as it was.
            originalSuggestions = new List<string>();
            suggestions.ForEach(sugg => originalSuggestions.Add(sugg));
            loadSuggestionsList();
        }
      

        public List<objKLFolderIntRefSuggestion> LoadKLFolderIntRefSuggestion()
        {
            return OBROTRA.BusinessEntities.Folder.FolderBusinessRules.LoadKLFolderIntRefSuggestion();
        }


    }
}
