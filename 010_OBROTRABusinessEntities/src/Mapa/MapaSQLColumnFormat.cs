/*
 * Display settings for one grid column, built by GetMapaSQLColletion from one ';'-separated token
 * of a Grid MapaSQL's SQL text. The fields start at the same values the parser passes as
 * fallbacks. TranslateKey has no initializer, so it starts null rather than empty.
 */
using System;

namespace OBROTRA.BusinessEntities.Mapa
{
    public class MapaSQLColumnFormat
    {

        #region Public Fields

        public string Name = "";
        public string Caption  = "";
        public string DataType = "String";
        public string Format = "";
        public string SummaryType = "";
        public string TextHAlign = "Left";
        public bool Updatable = false;
        public int Width = 0;
        public int Index = 0;
        public string NullText = "";
        public bool Hidden = false;
        public bool MultiLine = false;
        public string ValueList = "";
        public string MapType = "";
        public string SummaryCustomType = "";
        public bool FinancialField = false;
    
        #endregion

        #region Public Properties
        public string TranslateKey { get; set; }
       
        #endregion
    }
}
