/*
 * Describes a workflow class by the table and columns that hold its attributes, and builds a SQL
 * query from them. SQLToGetObjecTypeByAttribute reads the attribute table and left-joins
 * WObjectType on the ID column. It keeps only rows with no matching object type or rows that
 * belong to this class. Column and table names are inserted inside square brackets after
 * EscapeIdentifier has processed them.
 */
using System;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text;

namespace OBROTRA.BusinessObjects.WorkFlow
{
    /// <summary>
    /// Classe que representa um workflow no Business
    /// </summary>
    public class objWClass
    {
        public int IDWClass { get; set; } //0
        public string AttributeTable { get; set; } //1
        public string AttributeNameID { get; set; } //2
        public string AttributeDescription { get; set; } //3

        /// <summary>
        /// Monta o SQL baseado nos campos dessa classe
        /// </summary>
        /// <returns></returns>
        public string SQLToGetObjecTypeByAttribute()
        {
            // If any name is null or empty, or IDWClass is negative, the method returns an empty
            // string. Callers must test for "", because no query is built in that case.
            if (string.IsNullOrEmpty(this.AttributeNameID) || string.IsNullOrEmpty(this.AttributeDescription) || string.IsNullOrEmpty(this.AttributeTable) || (this.IDWClass < 0))
                return "";

            StringBuilder SQL = new StringBuilder();
            // The Key and Type columns are written as fixed names, so the attribute table must
            // have them for the query to run.
            SQL.Append("Select [Key], [Type], [");
            SQL.Append(EscapeIdentifier(this.AttributeNameID));
            SQL.Append("] as AttributeNameID, [");
            SQL.Append(EscapeIdentifier(this.AttributeDescription));
            SQL.Append("] as AttributeDescription, [WObjectType].IDWObjectType from [dbo].[");
            SQL.Append(EscapeIdentifier(this.AttributeTable));
            SQL.Append("] as AttributeTable ");
            // With the left join, attribute rows with no WObjectType keep null in the joined
            // columns. The Where clause tests that null to keep those rows.
            SQL.Append("left join [dbo].[WObjectType] ");
            SQL.Append("on [WObjectType].[AttributeValue] = AttributeTable.[");
            SQL.Append(EscapeIdentifier(this.AttributeNameID));
            SQL.Append("]");
            SQL.Append(" Where [WObjectType].[AttributeValue] is null or [WObjectType].[IDWClass] = ");
            // Only this value is appended without brackets. It is an int, and the check above has
            // already ruled out negatives.
            SQL.Append(this.IDWClass.ToString());
            
            return (SQL.ToString());
        }

        /// <summary>
        /// Escapa o nome para uso dentro de [ ]
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            // Doubling "]" keeps a name inside its T-SQL bracket delimiters. For example, "a]b"
            // becomes "a]]b", which the server reads as [a]b]. The name is never null here,
            // because the check above returns first.
            return name.Replace("]", "]]");
        }

        /// <summary>
        /// Usada para saber o nome da propriedade
        /// </summary>
        public enum PropNames
        {
            /// <summary>
            /// These numbers follow the property order given in the trailing comments 0 to 3.
            /// </summary>
            IDWClass = 0,
            AttributeTable = 1,
            AttributeNameID = 2,
            AttributeDescription = 3
        };
    }
}
