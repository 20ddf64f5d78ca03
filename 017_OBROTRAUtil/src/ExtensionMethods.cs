/*
 * Static extension helpers for WinForms controls, DataTables, LINQ to SQL contexts, lists and
 * strings. The stored-procedure helpers share one pattern: they append the arguments to the
 * procedure name as positional {n} placeholders or literal NULLs, then pass the remaining
 * arguments to DataContext so the placeholder indexes line up with them. The SQL builders walk a
 * DataTable's columns and rows and emit literal statement text, quoting strings and writing
 * numbers with a dot decimal separator. The remaining helpers work independently; AppSetData and
 * AppGetData share values through AppDomain data slots.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Web.UI.WebControls;
using System.Data;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Linq;
using System.Data.Common;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Reflection;
using DevExpress.XtraBars;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace OBROTRA.Util
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// The pattern has no anchors, so a match test finds an address inside longer text; the
        /// final part must be 2 to 4 letters.
        /// </summary>
        public static string EMAIL_REGEX = "[A-Za-z0-9._%-]+@[A-Za-z0-9.-]+\\.[A-Za-z]{2,4}";

        /// <summary>
        /// Replaces each row's value in the column, in place, with the result of
        /// DBUtils.GetResourceString, which receives the current value as text for both arguments;
        /// returns the same table so calls can chain.
        /// </summary>
        public static DataTable DataTranslate(this DataTable dt, string column)
        {
            foreach (DataRow row in dt.Rows)
                row[column] = DBUtils.GetResourceString(Converter.ToStr(row[column]), Converter.ToStr(row[column]));

            return dt;
        }

        /// <summary>
        /// Depth-first: every descendant is disabled before its container.
        /// </summary>
        public static void DisableControls(this System.Windows.Forms.Control con)
        {
            foreach (System.Windows.Forms.Control c in con.Controls)
            {
                c.DisableControls();
            }
            con.Enabled = false;
        }

        /// <summary>
        /// Enables this control and then each ancestor in turn up the Parent chain; the walk ends
        /// after the top-level control, whose Parent is null. The control's children are not
        /// touched.
        /// </summary>
        public static void EnableControls(this System.Windows.Forms.Control con)
        {
            if (con != null)
            {
                con.Enabled = true;
                con.Parent.EnableControls();
            }
        }

        /// <summary>
        /// Runs the action on each item in enumeration order; an exception from the action stops
        /// the loop.
        /// </summary>
        public static void ForEachInEnumerable<TEnumerable>(this IEnumerable<TEnumerable> enumerable, Action<TEnumerable> action)
        {
            foreach (TEnumerable item in enumerable)
            {
                action(item);
            }
        }

        /// <summary>
        /// Off the control's UI thread, Control.Invoke runs the action on that thread and blocks
        /// until it finishes; on the UI thread the action runs directly.
        /// </summary>
        public static void PerformSafely(this System.Windows.Forms.Control target, Action action)
        {
            if (target.InvokeRequired)
            {
                target.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Same thread check as the parameterless overload, with the argument passed through
        /// Invoke's argument array.
        /// </summary>
        public static void PerformSafely<T1>(this System.Windows.Forms.Control target, Action<T1> action, T1 parameter)
        {
            if (target.InvokeRequired)
            {
                target.Invoke(action, parameter);
            }
            else
            {
                action(parameter);
            }
        }

        public static void PerformSafely<T1, T2>(this System.Windows.Forms.Control target, Action<T1, T2> action, T1 p1, T2 p2)
        {
            if (target.InvokeRequired)
            {
                target.Invoke(action, p1, p2);
            }
            else
            {
                action(p1, p2);
            }
        }

        /// <summary>
        /// Builds a new T through its public parameterless constructor and assigns it every public
        /// writable instance property of the source except WindowTarget. Properties are read from
        /// typeof(T), not the runtime type, so extra properties of a derived control are not
        /// copied. Controls is read-only, so child controls are not carried over.
        /// </summary>
        public static T Clone<T>(this T controlToClone)
            where T : System.Windows.Forms.Control
        {
            PropertyInfo[] controlProperties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            T instance = Activator.CreateInstance<T>();

            foreach (PropertyInfo propInfo in controlProperties)
            {
                if (propInfo.CanWrite)
                {
                    if (propInfo.Name != "WindowTarget")
                        propInfo.SetValue(instance, propInfo.GetValue(controlToClone, null), null);
                }
            }

            return instance;
        }

        /// <summary>
        /// Converts decimal hours to a TimeSpan and shows only its hour-of-day and minute parts,
        /// two digits each: 1.75 gives "01h 45m". Whole days are dropped, so 25.5 gives "01h 30m".
        /// If the conversion throws, both parts stay zero and the result is "00h 00m".
        /// </summary>
        public static string TimeFormat(this decimal hours)
        {
            Int32 hoursPart = 0;
            Int32 miniutesPart = 0;
            try
            {
                TimeSpan ts = TimeSpan.FromHours(Convert.ToDouble(hours));
                hoursPart = ts.Hours;
                miniutesPart = ts.Minutes;
            }
            catch { }

            return String.Format("{0,2}h {1,2}m", hoursPart.ToString("00"), miniutesPart.ToString("00"));
        }

        /// <summary>
        /// Unit names, indexed by how many times the value was divided by 1024.
        /// </summary>
        static readonly string[] SizeSuffixes =
                   { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
        /// <summary>
        /// A negative value is formatted as its absolute size with a leading minus. The loop
        /// divides while the next step would round to at least 1, so 600 becomes 0.586 and prints
        /// as "0.6 KB", while 500 stays "500.0 bytes". The number uses the current culture's n1
        /// format.
        /// </summary>
        public static string SizeSuffix(this Int64 value)
        {
            if (value < 0) { return "-" + SizeSuffix(-value); }

            int i = 0;
            decimal dValue = (decimal) value;
            while (Math.Round(dValue / 1024) >= 1)
            {
                dValue /= 1024;
                i++;
            }

            return string.Format("{0:n1} {1}", dValue, SizeSuffixes[i]);
        }

        /// <summary>
        /// For arguments (5, null, "a") this builds "sp {0},NULL,{1}": each null becomes a literal
        /// NULL without using a placeholder index, and the nulls are then removed so [5, "a"]
        /// matches {0} and {1}. Returns the single row mapped to T, or null when there is none;
        /// more than one row makes SingleOrDefault throw.
        /// </summary>
        public static T ExecuteSingle<T>(this DataContext dataContext, string sprocName, params object[] sprocParameters)
            where T : class
        {
            string cmd = sprocName;
            if (sprocParameters != null && sprocParameters.Length > 0)
            {
                int counter = 0;
                var items = sprocParameters.Select(x => x == null ? "NULL" : "{" + counter++ + "}");
                cmd += " " + string.Join(",", items);
                sprocParameters = sprocParameters.Where(x => x != null).ToArray();
            }
            return dataContext.ExecuteQuery<T>(cmd, sprocParameters).SingleOrDefault();
        }

        /// <summary>
        /// Unlike ExecuteSingle, a non-positive int or decimal, an empty string and
        /// DateTime.MinValue are also sent as literal NULL. Such a value still uses up a
        /// placeholder index and stays in the array, so (0, 7) gives "sp NULL,{1}" with arguments
        /// [0, 7], and {1} still points at 7. Returns the first row's value, or default(T) when
        /// there are no rows.
        /// </summary>
        public static T ExecuteFirst<T>(this DataContext dataContext, string sprocName, params object[] sprocParameters)
            where T : struct
        {
            string cmd = sprocName;
            if (sprocParameters != null && sprocParameters.Length > 0)
            {
                int counter = 0;
                var items = sprocParameters.Select(x =>
                {
                    if (x == null)
                        return "NULL";
                    if ((x is int && Converter.ToInt(x) <= 0)
                        || (x is decimal && Converter.ToDecimal(x) <= 0)
                        || (x is string && Converter.ToStr(x) == string.Empty)
                        || (x is DateTime && Converter.ToDateTime(x) == DateTime.MinValue))
                    {
                        counter++;
                        return "NULL";
                    }
                    return "{" + counter++ + "}";
                });
                cmd += " " + string.Join(",", items);
                sprocParameters = sprocParameters.Where(x => x != null).ToArray();
            }
            return dataContext.ExecuteQuery<T>(cmd, sprocParameters).FirstOrDefault();
        }

        /// <summary>
        /// Same argument-to-placeholder rules as ExecuteFirst, but the text runs through
        /// ExecuteCommand and the affected-row count is discarded.
        /// </summary>
        public static void ExecCommand(this DataContext dataContext, string sprocName, params object[] sprocParameters)
        {
            string cmd = sprocName;
            if (sprocParameters != null && sprocParameters.Length > 0)
            {
                int counter = 0;
                var items = sprocParameters.Select(x =>
                {
                    if (x == null)
                        return "NULL";
                    if ((x is int && Converter.ToInt(x) <= 0)
                        || (x is decimal && Converter.ToDecimal(x) <= 0)
                        || (x is string && Converter.ToStr(x) == string.Empty)
                        || (x is DateTime && Converter.ToDateTime(x) == DateTime.MinValue))
                    {
                        counter++;
                        return "NULL";
                    }
                    return "{" + counter++ + "}";
                });
                cmd += " " + string.Join(",", items);
                sprocParameters = sprocParameters.Where(x => x != null).ToArray();
            }
            dataContext.ExecuteCommand(cmd, sprocParameters);
        }

        /// <summary>
        /// Swaps the items at the two indexes rather than shifting the ones between them: for [a,
        /// b, c, d], Move(0, 2) gives [c, b, a, d]. Both indexes must be within the list.
        /// </summary>
        public static void Move<T>(this List<T> list, int oldIndex, int newIndex)
        {
            var oldItem = list[oldIndex];
            var newItem = list[newIndex];
            list.RemoveAt(oldIndex);
            list.Insert(oldIndex, newItem);
            list.RemoveAt(newIndex);
            list.Insert(newIndex, oldItem);
        }

        /// <summary>
        /// Same swap on a BindingList; each remove and insert raises its own ListChanged
        /// notification while notifications are on, four in all.
        /// </summary>
        public static void Move<T>(this BindingList<T> list, int oldIndex, int newIndex)
        {
            var oldItem = list[oldIndex];
            var newItem = list[newIndex];
            list.RemoveAt(oldIndex);
            list.Insert(oldIndex, newItem);
            list.RemoveAt(newIndex);
            list.Insert(newIndex, oldItem);
        }

        /// <summary>
        /// Keeps the items where any public property whose type can hold a TK equals the value by
        /// Equals; for a string value, only string- or object-typed properties are compared. The
        /// result is lazy, so the property values are read by reflection again on each enumeration.
        /// </summary>
        public static IEnumerable<T> MatchWithAnyProperty<T, TK>(this IEnumerable<T> list, TK value)
        {
            var type = typeof(TK);
            var properties = typeof(T)
                .GetProperties()
                .Where(x => x.PropertyType.IsAssignableFrom(type));
            return list.Where(item
                => properties.Any(prop =>
                {
                    var x = prop.GetValue(item, null);
                    // When value is not null, a property that holds null does not match.
                    return value == null ? x == null : x != null && x.Equals(value);
                })
                );
        }

        /// <summary>
        /// Compiles x =&gt; x.columnName == compValue for T. The named property must exist and be
        /// string-typed, or building the expression throws; the test is case-sensitive string
        /// equality.
        /// </summary>
        public static List<T> Filter<T>(this List<T> source, string columnName, string compValue)
        {
            ParameterExpression pe = Expression.Parameter(typeof(T), "x");
            Expression left = Expression.Property(pe, columnName);

            Expression right = Expression.Constant(compValue);

            Expression e1 = Expression.Equal(left, right);

            Expression<Func<T, bool>> predicateExpression = Expression.Lambda<Func<T, bool>>(e1, new ParameterExpression[] { pe });

            Func<T, bool> deleg = predicateExpression.Compile();
            return source.Where(deleg).ToList();
        }

        /// <summary>
        /// Same predicate as the List overload; the result is materialised into a List, so the
        /// source is enumerated once, during this call.
        /// </summary>
        public static IEnumerable<T> Filter<T>(this IEnumerable<T> source, string columnName, string compValue)
        {
            ParameterExpression pe = Expression.Parameter(typeof(T), "x");
            Expression left = Expression.Property(pe, columnName);

            Expression right = Expression.Constant(compValue);

            Expression e1 = Expression.Equal(left, right);

            Expression<Func<T, bool>> predicateExpression = Expression.Lambda<Func<T, bool>>(e1, new ParameterExpression[] { pe });

            Func<T, bool> deleg = predicateExpression.Compile();
            return source.Where(deleg).ToList();
        }

        public static IEnumerable<T> ToEnumerable<T>(this T obj)
        {
            // An obj that already implements IEnumerable<T> is returned as is; any other object
            // is wrapped in a one-item sequence.
            return (object)obj as IEnumerable<T> ?? new T[] { obj };
        }

        /// <summary>
        /// Stores the object in the current AppDomain under the name, replacing any earlier value
        /// with that name; exceptions are swallowed.
        /// </summary>
        public static void AppSetData(this Object obj, string name)
        {
            try
            {
                AppDomain.CurrentDomain.SetData(name, obj);
            }
            catch { }
        }

        /// <summary>
        /// Reads a value stored by AppSetData; a name never set gives null, and so does any
        /// exception. This is not an extension method, so it is called as
        /// ExtensionMethods.AppGetData(name).
        /// </summary>
        public static Object AppGetData(string name)
        {
            try
            {
                return AppDomain.CurrentDomain.GetData(name);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Emits one INSERT statement per row, each on its own line with the same header of
        /// bracketed column names. AutoIncrement columns are left out of both the header and the
        /// values. An empty table gives an empty string, and the table name is written without
        /// brackets.
        /// </summary>
        public static string BuildInsertSQL(this DataTable table)
        {
            StringBuilder sbHeader = new StringBuilder("INSERT INTO " + table.TableName + " (");
            StringBuilder sbAll = new StringBuilder();
            bool first = true;
            foreach (DataColumn dcol in table.Columns)
            {
                if (dcol.AutoIncrement)
                {
                    continue;
                }

                if (first)
                    first = false;
                else
                {
                    sbHeader.Append(", ");
                }

                sbHeader.Append("[");
                sbHeader.Append(dcol.ColumnName);
                sbHeader.Append("]");
            }

            sbHeader.Append(") ");
            sbHeader.Append("VALUES (");
            foreach (DataRow drow in table.Rows)
            {
                sbAll.Append(sbHeader.ToString());
                foreach (DataColumn dcol in table.Columns)
                {
                    if (dcol.AutoIncrement)
                        continue;

                    switch (dcol.DataType.Name)
                    {
                        // Strings and Booleans are quoted with single quotes doubled, so O'Brien
                        // becomes 'O''Brien' and true becomes 'True'; a DBNull here gives ''
                        // rather than NULL.
                        case "String":
                            sbAll.Append("'");
                            sbAll.Append(drow[dcol].ToString().Replace("'", "''"));
                            sbAll.Append("'");
                            break;
                        case "Boolean":
                            goto case "String";
                        // Floating-point and decimal values are written with ToString and any
                        // comma turned into a dot, so a culture that writes 1,5 still yields 1.5.
                        case "Double":
                            if (drow[dcol] == DBNull.Value)
                                sbAll.Append("NULL");
                            else
                                sbAll.Append(drow[dcol].ToString().Replace(',', '.'));
                            break;
                        case "Single":
                            goto case "Double";
                        // Dates use a fixed year-month-day, T, hour:minute:second.millisecond
                        // pattern in the invariant culture, so the text does not depend on the
                        // machine's culture.
                        case "DateTime":
                            if (drow[dcol] == DBNull.Value || !(drow[dcol] is DateTime))
                                sbAll.Append("NULL");
                            else
                            {
                                sbAll.Append("'");
                                sbAll.Append(((DateTime)drow[dcol]).ToString("yyyy-MM-dd'T'HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
                                sbAll.Append("'");
                            }
                            break;
                        case "Decimal":
                            goto case "Double";
                        // Other types, such as integers, are appended in their default string
                        // form, or as NULL for DBNull.
                        default:
                            if (drow[dcol] == DBNull.Value)
                                sbAll.Append("NULL");
                            else
                                sbAll.Append(drow[dcol]);
                            break;
                    }

                    sbAll.Append(", ");
                }

                // remove last comma
                sbAll.Remove(sbAll.Length - 2, 2);
                // close open parentheses for VALUES
                sbAll.AppendLine(")");
            }

            return sbAll.ToString();
        }

        /// <summary>
        /// Emits one UPDATE statement per row, each on its own line: columns that are AutoIncrement
        /// or are the first primary-key column go into WHERE, and every other column into SET.
        /// Values are formatted as in BuildInsertSQL, and a table with no rows gives an empty
        /// string.
        /// </summary>
        public static string BuildUpdateSQL(this DataTable table)
        {
            StringBuilder sbHeader = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();

            string primaryKeyName = string.Empty;
            if (table.PrimaryKey != null && table.PrimaryKey.Length > 0)
            {
                // Only the first key column counts; the other columns of a compound key are
                // treated as ordinary SET columns.
                primaryKeyName = table.PrimaryKey[0].ColumnName;
            }

            foreach (DataRow drow in table.Rows)
            {
                sbHeader.Append("UPDATE ");
                sbHeader.Append(table.TableName);
                sbHeader.Append(" SET ");
                foreach (DataColumn dcol in table.Columns)
                {
                    if (!dcol.AutoIncrement && dcol.ColumnName != primaryKeyName)
                    {
                        sbHeader.Append("[" + dcol + "]");
                        sbHeader.Append(" = ");
                        switch (dcol.DataType.Name)
                        {
                            case "String":
                            case "Boolean":
                                sbHeader.Append("'");
                                sbHeader.Append(drow[dcol].ToString().Replace("'", "''"));
                                sbHeader.Append("'");
                                break;
                            case "Double":
                            case "Single":
                            case "Decimal":
                                if (drow[dcol] == DBNull.Value)
                                    sbHeader.Append("NULL");
                                else
                                    sbHeader.Append(drow[dcol].ToString().Replace(',', '.'));
                                break;
                            case "DateTime":
                                if (drow[dcol] == DBNull.Value || !(drow[dcol] is DateTime))
                                    sbHeader.Append("NULL");
                                else
                                {
                                    sbHeader.Append("'");
                                    sbHeader.Append(((DateTime)drow[dcol]).ToString("yyyy-MM-dd'T'HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
                                    sbHeader.Append("'");
                                }
                                break;
                            default:
                                if (drow[dcol] == DBNull.Value)
                                    sbHeader.Append("NULL");
                                else
                                    sbHeader.Append(drow[dcol]);
                                break;
                        }
                        sbHeader.Append(", ");
                    }
                    else
                    {
                        // When several columns qualify, each adds another condition joined by
                        // " AND" to the same statement.
                        sbWhere.Append(sbWhere.Length == 0 ? " WHERE " : " AND ");
                        sbWhere.Append(dcol);
                        sbWhere.Append(" = ");
                        // String key values are quoted with single quotes doubled; any other type
                        // is appended in its string form.
                        if (drow[dcol] is string)
                            sbWhere.Append("'" + ((string)drow[dcol]).Replace("'", "''") + "'");
                        else
                            sbWhere.Append(drow[dcol]);
                    }
                }
                // Without a key or AutoIncrement column there is no WHERE, so no UPDATE is given
                // rather than one that would overwrite every row.
                if (sbWhere.Length == 0) return string.Empty;
                // remove last comma
                sbHeader.Remove(sbHeader.Length - 2, 2);
                sbHeader.AppendLine(sbWhere.ToString());
                // A fresh builder for each row keeps one row's conditions out of the next
                // statement.
                sbWhere = new StringBuilder();
            }
            return sbHeader.ToString();
        }

        /// <summary>
        /// Emits a single DELETE ... IN (...) statement covering every row, keyed on the first
        /// column that is AutoIncrement or the first primary-key column, e.g. DELETE T WHERE Id IN
        /// (3, 'x'). Each key is read from the row's Original version, so rows that are already
        /// deleted or changed work, but a newly added row has no Original version and throws.
        /// </summary>
        public static string BuildDeleteSQL(this DataTable table)
        {
            StringBuilder sbHeader = new StringBuilder();
            StringBuilder sbFooter = new StringBuilder();

            string primaryKeyName = string.Empty;
            if (table.PrimaryKey != null && table.PrimaryKey.Length > 0)
            {
                primaryKeyName = table.PrimaryKey[0].ColumnName;
            }

            foreach (DataColumn c in table.Columns)
            {
                // Only the first key or AutoIncrement column gives the DELETE header, the same
                // column that supplies each row's value below.
                if (c.AutoIncrement || c.ColumnName == primaryKeyName)
                {
                    sbHeader.Append("DELETE ");
                    sbHeader.Append(table.TableName);
                    sbHeader.Append(" WHERE ");
                    // The header names the column by its Caption, while row values are read by
                    // ColumnName.
                    sbHeader.Append(c.Caption);
                    sbHeader.Append(" IN (");
                    break;
                }
            }

            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn c in table.Columns)
                {
                    if (c.AutoIncrement || c.ColumnName == primaryKeyName)
                    {
                        object key = row[c.ColumnName, DataRowVersion.Original];
                        if (key is string)
                            sbFooter.Append("'" + ((string)key).Replace("'", "''") + "'");
                        else
                            sbFooter.Append(key);
                        sbFooter.Append(", ");
                        break;
                    }
                }
            }

            // Without any rows nothing is returned.
            if (sbFooter.Length > 2)
            {
                if (sbFooter.ToString().EndsWith(", "))
                {
                    sbFooter.Remove(sbFooter.Length - 2, 2);
                }
                if (!sbFooter.ToString().EndsWith(")"))
                {
                    sbFooter.AppendLine(")");
                }

                sbHeader.Append(sbFooter.ToString());
            }
            // More than 2 characters means at least one key was written, since each key adds its
            // value plus ", ".
            return sbFooter.Length > 2 ? sbHeader.ToString() : string.Empty;
        }

        /// <summary>
        /// Makes a deep copy by serialising the object graph into a memory stream with
        /// BinaryFormatter and reading it back. The serialisable check is on the static type T and
        /// runs before the null check, so a null of a non-serialisable type still throws, while a
        /// null of a serialisable type gives null. Every object reached from the source must also
        /// be serialisable.
        /// </summary>
        public static T ObjectCopy<T>(this T source) where T : class
        {
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }
            if (object.ReferenceEquals(source, null)) return null;
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // The stream must be rewound to its start before the bytes just written can be
                // read back.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Value of the column in the first row.
        /// </summary>
        public static object GetValue(this DataTable dt, string column)
        {
            return GetValue(dt, 0, column);
        }

        /// <summary>
        /// Returns null when the table has no rows; a row index past the end throws, and a database
        /// null comes back as DBNull.Value, not null.
        /// </summary>
        public static object GetValue(this DataTable dt, int row, string column)
        {
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[row][column];
            }
            else
                return null;
        }

        /// <summary>
        /// Each delimiter gets a leading backslash, so punctuation such as '(' or '[' is matched
        /// literally. The lazy .*? removes each shortest span together with its delimiters:
        /// "a(b)c(d)" with '(' and ')' gives "ac". Spans do not cross line breaks.
        /// </summary>
        public static string RemoveBetween(this string text, char begin, char end)
        {
            Regex regex = new Regex(string.Format(@"\{0}.*?\{1}", begin, end));
            return regex.Replace(text, String.Empty);
        }

        /// <summary>
        /// Puts a placeholder row with ID -1 and an empty name at the top, taking column 0 as the
        /// ID and column 1 as the name. The Captions of those columns are used as names to index
        /// the row, so they must equal the ColumnNames; the table needs at least two columns, and
        /// its ID column must accept -1.
        /// </summary>
        public static void AddBlankRow(this DataTable dt)
        {
            string colName;
            string colID;
            colID = dt.Columns[0].Caption;
            colName = dt.Columns[1].Caption;

            DataRow dr = dt.NewRow();
            dr[colName] = string.Empty;
            dr[colID] = -1;

            if (dt.Rows.Count > 0)
                dt.Rows.InsertAt(dr, 0);
            else
                dt.Rows.Add(dr);
        }
    }
}
