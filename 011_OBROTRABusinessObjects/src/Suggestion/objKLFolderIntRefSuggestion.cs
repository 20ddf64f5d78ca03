/*
 * Holds one internal reference suggestion for a folder: its key and text, plus regular, find and
 * format expressions stored as strings.
 */
namespace OBROTRA.BusinessObjects.Suggestion
{
    public class objKLFolderIntRefSuggestion
    {

        #region "Properties"

        public int IDKLFolderIntRefSuggestion { get; set; } 
        public string SuggestionKey { get; set; }
        public string Suggestion { get; set; }
        public string RegExpression { get; set; }
        public string FindExpression { get; set; }
        public string FormatExpression { get; set; }

        #endregion
    }
}
