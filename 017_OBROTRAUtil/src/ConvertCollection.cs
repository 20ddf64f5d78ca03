/*
 * Extension methods that use reflection to move data between DataTables, plain objects, typed
 * lists, object arrays and a DevExpress ASPxGridView. The DataTable-to-object paths match columns
 * to properties by name: ToEntity ignores case and converts values, mapping DBNull to null, while
 * ToList needs an exact name and drops any value it cannot assign. The object-to-DataTable paths
 * build columns from property types, unwrapping Nullable<T>, and store null as DBNull.Value. Both
 * ConvertToDataTable overloads use CreateDataTable for the columns and FillData for each row, so
 * both helpers must get the same property array. PropertiesCopy and ToType copy property values
 * from one object to another by name.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;

namespace OBROTRA.Util
{
    /********DataTable 轉換資料集合實體*********
    *將DataTable轉換成Entity、List集合
    *LINQ TO SQL CLASS 實體物件
    *Extension Method
    ********************/
    /*  使用方式：
     *  1.引用命名空間 using OBROTRA.Util;
     *  2.Try{
     *          Entity = DataTable.ToEntity<Department>();
     *      }catch(Exception ex){
     *          ex.Message;
     *      }
     *  3.Try{
     *          List = DataTable.ToList<Department>();
     *      }catch(Exception ex){
     *          ex.Message;
     *      }
     *  4.Try{
     *          Entity = LINQ.TO.SQL.CLASS實體物件.ToType(new Department());
     *      }catch(Exception ex){
     *          ex.Message;
     *      }
     *  5.Try{
     *          List<Entity>.ToDataTable();
     *      }catch(Exception ex){
     *          ex.Message;
     *      }
     * *  6.Try{
     *          ASPxGridView.GetDataToDataTable();
     *      }catch(Exception ex){
     *          ex.Message;
     *      }
    */
    public static class ConvertCollection
    {
        /// <summary>
        /// 將DataTable 轉換成Entity(第一筆數)
        /// 允許空值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static T ToEntity<T>(this DataTable dt) where T : new()
        {
            //開始轉換
            Type type = typeof(T);
            T entity = new T();
            // With no rows, NewRow gives a detached row holding column defaults (DBNull unless a
            // DefaultValue is set), so every matched property ends up null or zero.
            DataRow dr = dt.Rows.Count == 0 ? dt.NewRow() : dt.Rows[0];
            foreach (DataColumn dc in dr.Table.Columns)
            {
                string colname = dc.ColumnName;
                //根據DataTable欄位 取得相對應的型態,根據型態後面才知道要給什麼樣的DataTable.Value值
                PropertyInfo pro = type.GetProperty(colname.ToLower(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pro != null)
                {
                    object value = dr[colname];
                    bool isNullable = Nullable.GetUnderlyingType(pro.PropertyType) != null;
                    if (isNullable)
                    {
                        if (value is DBNull)
                        {
                            value = null;
                        }
                        else
                        {
                            // Converts to the underlying type, e.g. a decimal 5m going into an
                            // int? property becomes int 5, which SetValue accepts for int?. A
                            // value Convert.ChangeType cannot handle throws out of ToEntity to the
                            // caller.
                            value = Convert.ChangeType(value, Nullable.GetUnderlyingType(pro.PropertyType));
                        }
                    }
                    else
                    {
                        if (!(value is DBNull))
                        {
                            value = Convert.ChangeType(value, pro.PropertyType);
                        }
                        else
                        {
                            // For a value-type property, passing null to SetValue stores the zero
                            // value (0, false); for a reference type it stores null.
                            value = null;
                        }
                    } 
                    pro.SetValue(entity, value, null);
                }
            }
            return entity;//回傳Entity屬性
        }
        /// <summary>
        /// 將DataTable 轉換成List集合(多筆數)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<T> ToList<T>(this DataTable dt)
        {
            List<T> lEntitys = new List<T>();
            //開始轉換
            Type type = typeof(T);
            PropertyInfo[] pros = type.GetProperties();
            List<DataColumn> c = dt.Columns.Cast<DataColumn>().ToList();
            foreach (DataRow dr in dt.Rows)
            {
                // T has no new() constraint, so a type without a public parameterless constructor
                // fails here, outside the try, and the exception reaches the caller.
                T entity = (T)Activator.CreateInstance(type);
                foreach (PropertyInfo pro in pros)
                {
                    try
                    {
                        // Unlike ToEntity, the match is exact and case-sensitive, and the raw cell
                        // value is assigned with no conversion.
                        DataColumn dcMatch = c.Find(dc => dc.ColumnName == pro.Name);
                        if (dcMatch != null)
                            pro.SetValue(entity, dr[pro.Name], null);
                    }
                    catch
                    {

                    }
                }
                lEntitys.Add(entity);
            }
            return lEntitys;//回傳Entity List
        }
        /// <summary>
        /// LINQ TO SQL CLASS轉換DataTable格式
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DataTable ToDataTable(this object obj)
        {
            // Builds a one-row table from a single object. For a List<T> receiver the IList<T>
            // overload below is the closer match and is chosen.
            PropertyInfo[] pro = obj.GetType().GetProperties();
            //轉換DataTable
            var dt = new DataTable();
            foreach (var p in pro)
            {
                // An int? property becomes an Int32 column; the column name is the property name.
                dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            }
            var dr = dt.NewRow();
            foreach (var p in pro)
            {
                // Null property values are stored as DBNull.Value, the same marker database nulls
                // use.
                dr[p.Name] = p.GetValue(obj, null) ?? DBNull.Value;//賦值
            }
            dt.Rows.Add(dr);
            return dt;
        }
        /// <summary>
        /// 泛型集合轉換DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(this IList<T> lst)
        {
            // Properties come from the declared T, not each item's runtime type, so extra members
            // of derived items are not exported.
            PropertyDescriptorCollection ps = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < ps.Count; i++)
            {
                PropertyDescriptor p = ps[i];
                // Columns take the underlying type of T's Nullable<T> properties, which
                // DataColumn would otherwise reject.
                table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            }
            // One buffer is reused for every item; Rows.Add reads its values into a new row before
            // the next item overwrites them.
            object[] values = new object[ps.Count];
            foreach (T item in lst)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = ps[i].GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(values);
            }
            // An empty list still yields a table with all columns and no rows.
            return table;
        }
        /// <summary>
        /// DevExpress ASPxGridView轉換DataTable
        /// </summary>
        /// <param name="gridView"></param>
        /// <returns></returns>
        public static DataTable GetDataToDataTable(this DevExpress.Web.ASPxGridView gridView)
        {
            //取得DataTable欄位
            System.Data.DataTable dt = new System.Data.DataTable();
            GridViewDataColumn dc = null;
            // Only visible data columns are exported, in visible order; command and other non-data
            // columns are skipped.
            foreach (GridViewColumn column in gridView.VisibleColumns)
            {
                if (column is GridViewDataColumn)
                {
                    dc = column as GridViewDataColumn;
                    if (dc == null)
                        continue;
                    // Columns are added with no type, so they take the DataTable default of string
                    // and are named by FieldName.
                    dt.Columns.Add(dc.FieldName);
                }
            }
            //取得DataTable欄位內容
            System.Data.DataRow dr = null;
            // Rows are read by visible index from 0 to VisibleRowCount - 1, each cell fetched
            // through GetRowValues with the column's field name.
            for (int i = 0; i < gridView.VisibleRowCount; i++)
            {
                dr = dt.Rows.Add();
                foreach (System.Data.DataColumn column in dt.Columns)
                    dr[column.ColumnName] = gridView.GetRowValues(i, column.ColumnName);
            }
            return dt;
        }

        /// <summary>
        /// 兩個類別的屬性直接對應
        /// </summary>
        /// <param name="source">來源</param>
        /// <param name="destination">目的</param>
        public static void PropertiesCopy(this Object source, Object destination)
        {
            // A null on either side makes the call a silent no-op.
            if (source == null || destination == null) return;

            var desType = destination.GetType();
            var myType = source.GetType();
            var myPros = myType.GetProperties();

            foreach (PropertyInfo pi in myPros)
            {
                if (!pi.CanRead) continue; //沒有 get

                PropertyInfo destinationPI = desType.GetProperty(pi.Name);
                if (destinationPI == null) continue; //找不到指定的Property，繼續下一個
                if (!destinationPI.CanWrite) continue;//沒有 set
                // Private setters are skipped here; the static check on the next line also reads
                // non-public setters.
                if (destinationPI.GetSetMethod(true) != null && destinationPI.GetSetMethod(true).IsPrivate) continue; //private
                // GetSetMethod(true) cannot be null here because CanWrite was checked above.
                if ((destinationPI.GetSetMethod(true).Attributes & MethodAttributes.Static) != 0) continue; //static

                // Copies only when the destination type accepts the source type, e.g. string into
                // object is copied but int into long is skipped.
                if (!destinationPI.PropertyType.IsAssignableFrom(pi.PropertyType)) continue; //型別不符

                // Reference-typed values are shared between the two objects, not cloned.
                destinationPI.SetValue(destination, pi.GetValue(source, null), null);//複製內容
            }
        }

        public static object ToType<T>(this object obj, T type)
        {
            // The instance's ToString() is tried as a type name; when Type.GetType cannot resolve
            // it, the runtime type of the argument is created instead.
            object objReturn = Activator.CreateInstance(Type.GetType(type.ToString()) ?? type.GetType());
            PropertyInfo Property;
            foreach (PropertyInfo item in obj.GetType().GetProperties())
            {
                try
                {
                    // A missing property leaves Property null; that error and any type mismatch
                    // land in the empty catch, so the property is skipped.
                    Property = objReturn.GetType().GetProperty(item.Name);
                    Property.SetValue(objReturn, item.GetValue(obj, null), null);
                }
                catch { }
            }
            // Returned as object, so callers must cast to the wanted type.
            return objReturn;
        }

        /// <summary>
        /// 转换成 DataTable
        /// </summary>
        /// <param name="lstArray"></param>
        /// <returns></returns>
        public static System.Data.DataTable ConvertToDataTable(this List<object[]> lstArray)
        {
            // An empty list returns null rather than an empty table.
            if (lstArray.Count == 0)
                return null;

            // The schema comes from the element type of the first array, e.g. a Department[] held
            // as object[] gives Department's properties; a plain object[] has element type Object
            // and gives no columns.
            PropertyInfo[] properties = lstArray[0].GetType().GetElementType().GetProperties();
            System.Data.DataTable dtReturn = CreateDataTable(properties);

            foreach (object[] array in lstArray)
            {
                if (array.Length > 0)
                {
                    // Every element of every array becomes its own row; elements that are null or
                    // not of the schema type make GetValue throw.
                    foreach (object o in array)
                        FillData(properties, dtReturn, o);
                }
            }

            return dtReturn;
        }

        public static System.Data.DataTable ConvertToDataTable(this object[] array)
        {
            // Unlike the list overload, an empty array still returns a table with its columns.
            PropertyInfo[] properties = array.GetType().GetElementType().GetProperties();
            System.Data.DataTable dtReturn = CreateDataTable(properties);

            if (array.Length > 0)
            {
                foreach (var o in array)
                    FillData(properties, dtReturn, o);
            }

            return dtReturn;
        }
        /// <summary>
        /// 创建View的DataTable
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        private static System.Data.DataTable CreateDataTable(PropertyInfo[] properties)
        {
            System.Data.DataTable dtReturn = new System.Data.DataTable();
            DataColumn dcColumn = null;
            foreach (PropertyInfo pi in properties)
            {
                dcColumn = new DataColumn();
                dcColumn.ColumnName = pi.Name;
                // DataColumn does not accept Nullable<T>, so nullable properties get their
                // underlying type.
                dcColumn.DataType = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                dtReturn.Columns.Add(dcColumn);
            }
            return dtReturn;
        }
        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="o"></param>
        private static void FillData(PropertyInfo[] properties, System.Data.DataTable dt, object o)
        {
            // The row is filled while detached and added once complete; properties must be the
            // same array CreateDataTable used, or the column names will not match.
            var dr = dt.NewRow();
            foreach (PropertyInfo pi in properties)
                dr[pi.Name] = pi.GetValue(o, null) ?? DBNull.Value;
            dt.Rows.Add(dr);
        }
    }
}
