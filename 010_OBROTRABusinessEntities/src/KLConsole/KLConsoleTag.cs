/*
 * Describes one tag with its format, data, column and parameter lists, and a ClassName that cycles
 * through a semicolon-separated set of names on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OBROTRA.BusinessEntities;


namespace OBROTRA.BusinessEntities.KLConsole
{
    public class KLConsoleTag
    {
        /// <summary>
        /// Last name handed out by ClassName; null means the next read starts from the first entry.
        /// </summary>
        string classInUse = null;

        List<string> className = null;

        public string Tag { get; set; }
        public string Format { get; set; }
        public string Data { get; set; }
        public string TagToInsert { get; set; }

        public string ClassName
        {
            get
            {
                // ClassName must be assigned before it is read, because the list is still null
                // until then. With value "a;b;c", successive reads return a, b, c, a and so on.
                if (classInUse == null)
                {
                    classInUse = className[0];
                }
                else
                {
                    // IndexOf gives -1 when the previous name is not in a newly assigned list, so
                    // IDX + 1 restarts at the first entry.
                    int IDX = className.IndexOf(classInUse);
                    if (IDX >= (className.Count - 1))
                    {
                        classInUse = className[0];
                    }
                    else
                    {
                        classInUse = className[IDX + 1];
                    }
                }
                return classInUse;
            }
            set 
            {
                if (value.Contains(";"))
                {
                    className = new List<string>( value.Split(';'));
                }
                else
                {
                    className = new List<string>(new string[] { value });
                }   
            }
        }        
        public SortedList<int, string> DataColumn { get; set; }
        public List<KeyValuePair<string, string>> DataParameter { get; set; }

        public int? MaxResults { get; set; }


        public KLConsoleTag()
        {
            DataColumn = new SortedList<int, string>();
            DataParameter = new List<KeyValuePair<string, string>>();
        }

    }
}
