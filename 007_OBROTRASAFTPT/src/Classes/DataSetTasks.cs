using System.Data;
using OBROTRA.BusinessEntities;

namespace OBROTRA.SAFTPT.Classes
{
    /// <summary>
    /// Typed DataSet of the wizard's task list: table DTTasks, one row per task of the config file,
    /// keyed by TaskID. The progress grid binds to its columns.
    /// </summary>
    public class DataSetTasks : DataSet
    {
        public class DTTasksDataTable : TypedDataTable<DTTasksRow>
        {
            public DTTasksDataTable() : base("DTTasks")
            {
                PrimaryKey = new DataColumn[] { Columns["TaskID"] };
            }

            public DTTasksRow NewDTTasksRow()
            {
                return (DTTasksRow)NewRow();
            }

            public void AddDTTasksRow(DTTasksRow row)
            {
                Rows.Add(row);
            }

            public DTTasksRow FindByTaskID(int TaskID)
            {
                return (DTTasksRow)Rows.Find(TaskID);
            }
        }

        public class DTTasksRow : TypedDataRow
        {
            internal DTTasksRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int TaskID { get { return Get<int>(); } set { Set(value); } }
            public string Action { get { return Get<string>(); } set { Set(value); } }
            public string Sql { get { return Get<string>(); } set { Set(value); } }
            public int TaskType { get { return Get<int>(); } set { Set(value); } }
            public string File { get { return Get<string>(); } set { Set(value); } }
            public string TableName { get { return Get<string>(); } set { Set(value); } }
            public int StatusCode { get { return Get<int>(); } set { Set(value); } }
            public string Status { get { return Get<string>(); } set { Set(value); } }
            public string Message { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
