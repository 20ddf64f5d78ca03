/*
 * Configures the base suggestion manager for case IntRef suggestions and loads its suggestion
 * texts from CaseBusinessRules.
 */
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Suggestion;
using OBROTRA.BusinessEntities.Case;

namespace OBROTRA.BusinessEntities.Processo
{
    public class CaseIntRefSuggestionMng:IntRefSuggestionMng
    {
        #region constructors

        public CaseIntRefSuggestionMng()
        {
            // Sets the base class's translation prefix, the keys to translate and the replacement
            // pairs. IntRef maps to an empty string, and the two client keys map to themselves.
            TRANSLATE_PREFIX = "caseIntRefSuggestion";
            tranlatedKeys = new List<string> { "CaseNr", "CaseNrOnFolder", "CaseNrOnFolder3Digit", "AssociatedCase2Digit", "CaseNumberOnFolder3Digit" };
            replaceKeys = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("ClientNr", "ClientNr"), new KeyValuePair<string, string>("ClientRef", "ClientRef"), new KeyValuePair<string, string>("IntRef", string.Empty) };
        }

        #endregion

        #region public methods

        public void loadSuggestions()
        {
            suggestions = CaseBusinessRules.LoadCaseIntRefSuggestions();
            // originalSuggestions gets its own list of the loaded texts, so later changes to the
            // suggestions list do not alter it. The copy is made before loadSuggestionsList runs.
            originalSuggestions = new List<string>();
            suggestions.ForEach(a=>originalSuggestions.Add(a));
            loadSuggestionsList();
        }

        #endregion
    }
}
