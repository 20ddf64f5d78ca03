/*
 * Keeps a list of suggestion strings and fills their <key> placeholders in place. All four lists
 * are protected and start null, and nothing in this class assigns them, so they must be set before
 * use. loadSuggestionsList rewrites only suggestions, so getOriginalByID reads entries the
 * replacement never touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OBROTRA.Util;

using OBROTRA.Util.Enums;


namespace OBROTRA.BusinessObjects.Suggestion
{
    public class IntRefSuggestionMng
    {
        protected string TRANSLATE_PREFIX;

        protected List<string> tranlatedKeys = null;
        protected List<string> suggestions = null;
        protected List<string> originalSuggestions = null;
        protected List<KeyValuePair<string, string>> replaceKeys = null;

        public void loadSuggestionsList()
        {
            if (suggestions == null)
                return;
            // Loops over a copy so entries can be reassigned mid-loop; sg is reassigned with each
            // replacement so later keys and IndexOf see the updated text. tranlatedKeys and
            // replaceKeys must be non-null here. Example: with pair (code, X1), "Ref <code>"
            // becomes "Ref X1".
            suggestions.ToList().ForEach(sg =>
            {
                tranlatedKeys.ForEach(tk =>
                {
                    /* Translate reference keys */
                    if (sg.Contains(tk) && suggestions.Contains(sg))
                        suggestions[suggestions.IndexOf(sg)] = sg = sg.Replace("<" + tk + ">", DBUtils.stringTranslateWithPrefix(TRANSLATE_PREFIX, tk));
                });
                replaceKeys.ForEach(rk =>
                {
                    if (sg.Contains(rk.Key) && suggestions.Contains(sg))
                        suggestions[suggestions.IndexOf(sg)] = sg = sg.Replace("<" + rk.Key + ">", rk.Value);
                });
            });
        }

        public List<string> GetAllSuggestions()
        {
            return suggestions;
        }

        public List<string> GetTranlatedKeys(){
            return tranlatedKeys;
        }

        public List<KeyValuePair<string, string>> GetReplaceKeys() {
            return replaceKeys;
        }

        /// <summary>
        /// Removes any pair with this key, then appends, so the new pair moves to the end of the
        /// list.
        /// </summary>
        public void SetKey(string key, string value) {
            replaceKeys.Remove(replaceKeys.Find(rk => rk.Key == key));
            replaceKeys.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Indexes at or past Count return an empty string.
        /// </summary>
        public string getByID(int index) {
            if (suggestions.Count > index)
                return suggestions[index];
            else
                return string.Empty;
        }

        public string getOriginalByID(int index) {
            if (originalSuggestions.Count > index)
                return originalSuggestions[index];
            else
                return string.Empty;
        }

    }

   
}
