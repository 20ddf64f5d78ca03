using System;
using System.Data;

namespace OBROTRA.SAFTPT.Classes
{
    /// <summary>
    /// Typed DataSet of the wizard's task list: table DTTasks, one row per task of the config file,
    /// keyed by TaskID. The progress grid binds to its columns.
    /// </summary>
    public class DataSetTasks : DataSet
    {
        public class DTTasksDataTable : DataTable
        {
            public DTTasksDataTable() : base("DTTasks")
            {
                Columns.Add("TaskID", typeof(int));
                Columns.Add("Action", typeof(string));
                Columns.Add("Sql", typeof(string));
                Columns.Add("TaskType", typeof(int));
                Columns.Add("File", typeof(string));
                Columns.Add("TableName", typeof(string));
                Columns.Add("StatusCode", typeof(int));
                Columns.Add("Status", typeof(string));
                Columns.Add("Message", typeof(string));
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

            protected override DataTable CreateInstance()
            {
                return new DTTasksDataTable();
            }

            protected override Type GetRowType()
            {
                return typeof(DTTasksRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DTTasksRow(builder);
            }
        }

        public class DTTasksRow : DataRow
        {
            internal DTTasksRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int TaskID { get { return (int)this["TaskID"]; } set { this["TaskID"] = value; } }
            public string Action { get { return (string)this["Action"]; } set { this["Action"] = value; } }
            public string Sql { get { return (string)this["Sql"]; } set { this["Sql"] = value; } }
            public int TaskType { get { return (int)this["TaskType"]; } set { this["TaskType"] = value; } }
            public string File { get { return (string)this["File"]; } set { this["File"] = value; } }
            public string TableName { get { return (string)this["TableName"]; } set { this["TableName"] = value; } }
            public int StatusCode { get { return (int)this["StatusCode"]; } set { this["StatusCode"] = value; } }
            public string Status { get { return (string)this["Status"]; } set { this["Status"] = value; } }
            public string Message { get { return (string)this["Message"]; } set { this["Message"] = value; } }
        }
    }
}
