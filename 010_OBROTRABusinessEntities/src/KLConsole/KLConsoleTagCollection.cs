/*
 * Keeps tags in a list, looks one up by its Tag text, and lists every Tag in insertion order.
 */
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.KLConsole
{
    public class KLConsoleTagCollection : List<KLConsoleTag>
    {

        public KLConsoleTag this[string tag]
        {
            get
            {

                // Returns the first match, or null when no tag has that text.
                return this.Find(myTag => myTag.Tag == tag);
            }

        }

        public List<string> GetNames()
        {

            List<string> list = new List<string>();

            foreach (KLConsoleTag tag in this)
            {
                list.Add(tag.Tag);
            }

            return list;
        }
    }

}
