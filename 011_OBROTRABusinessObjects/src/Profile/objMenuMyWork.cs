/*
 * Describes one tool in the My Work menu: code, description, parent tool by IDToolParent, display
 * order and an active flag.
 */
using OBROTRA.BusinessObjects;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Profile {
    public class objMenuMyWork {

        #region "Properties"

        public int IDTool { get; set; }

        public string ToolCode { get; set; }

        public string ToolDescription { get; set; }

        public int IDToolParent { get; set; }

        public int DisplayOrder { get; set; }

        public bool IsActive { get; set; }

        #endregion

    }
}
