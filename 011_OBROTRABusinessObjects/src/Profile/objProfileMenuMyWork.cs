/*
 * Describes a tool as shown for a profile, with display style, ribbon size and glyph; IDProfile is
 * nullable.
 */
using System.Collections.Generic;

using OBROTRA.BusinessObjects;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Profile {
    /// <summary>
    /// Business Profile class.
    /// </summary>
    public class objProfileMenuMyWork {


        #region "Properties"

        public int IDProfileMenuMyWork { get; set; }

        public int IDTool { get; set; }

        public int IDToolParent { get; set; }

        public int? IDProfile { get; set; }

        public string ToolCode { get; set; }

        public string ToolDescription { get; set; }

        public string ToolDisplayStyle { get; set; }

        public string RibbonToolSize { get; set; }

        public string Glyph { get; set; }

        /// <summary>
        /// Same type as the enclosing class, so items can nest into a tree; nothing here creates
        /// the list, so it is null until assigned.
        /// </summary>
        public List<objProfileMenuMyWork> lstProfileMenuMyWork { get; set; }

        #endregion

    }
}
