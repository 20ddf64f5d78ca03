/*
 * Groups pending changes to case status steps: added and edited steps as objects, removed ones by
 * ID only. The constructor makes all three lists empty, never null.
 */
using System.Collections.Generic;

namespace OBROTRA.BusinessObjects.Template
{
    public class TemplateCaseStatusSet
    {
        #region "Properties"

        public List<TemplateCaseStatus> Added { get; set; }
        public List<TemplateCaseStatus> Edited { get; set; }
        public List<int> Removed { get; set; }

        #endregion

        #region 

        public TemplateCaseStatusSet()
        {
            this.Added = new List<TemplateCaseStatus>();
            this.Edited = new List<TemplateCaseStatus>();
            this.Removed = new List<int>();
        }

        #endregion
    }
}
