using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace OBROTRA.BusinessEntities
{
    /// <summary>
    /// Base of the hand-written typed DataSet tables (DSDocumento, DSDocument, DataSetTarefa): one
    /// column per public property of the row class and of the typed rows it derives from, rows created
    /// as that class, and a copy (Clone, GetChanges) of the same typed table.
    /// </summary>
    public class TypedDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : TypedDataRow
    {
        public TypedDataTable(string tableName) : base(tableName)
        {
            foreach (PropertyInfo p in typeof(TRow).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.DeclaringType.IsSubclassOf(typeof(TypedDataRow)))
                    Columns.Add(p.Name, p.PropertyType);
        }

        protected override Type GetRowType() { return typeof(TRow); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
        }

        protected override DataTable CreateInstance() { return (DataTable)Activator.CreateInstance(GetType()); }

        public IEnumerator<TRow> GetEnumerator()
        {
            foreach (DataRow row in Rows) yield return (TRow)row;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// Base of the typed rows: a property reads its own column and throws StrongTypingException on
    /// DBNull, as generated typed rows do.
    /// </summary>
    public abstract class TypedDataRow : DataRow
    {
        protected TypedDataRow(DataRowBuilder builder) : base(builder) { }

        protected T Get<T>([CallerMemberName] string column = null)
        {
            object value = this[column];
            if (value is DBNull)
                throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
            return (T)value;
        }

        protected void Set(object value, [CallerMemberName] string column = null) { this[column] = value; }
    }
}
