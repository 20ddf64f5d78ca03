using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Xunit;

namespace OBROTRA.Tests.Util
{
    /// <summary>
    /// The data chain every job runs on: ConnectionManager resolves a connection named in App.config, the
    /// Enterprise Library stand-in opens it through the registered provider, and MariaDB (the SQL Server stand-in)
    /// answers. The tests make their own table and procedure in OBROTRA01 and insert their own rows.
    /// </summary>
    public class ConnectionChainTests
    {
        static readonly ConnectionManager cm = ConnectionManager.GetInstance();

        static Database OBROTRA()
        {
            Database db = cm.GetDatabase(EnumConnection.KSIDB);
            db.ExecuteNonQuery(CommandType.Text, "CREATE TABLE IF NOT EXISTS util_Item (ItemID INT AUTO_INCREMENT PRIMARY KEY, Name NVARCHAR(50), Qty INT, Note NVARCHAR(50))");
            db.ExecuteNonQuery(CommandType.Text, "CREATE OR REPLACE PROCEDURE util_spItemInsert(IN Name NVARCHAR(50), IN Qty INT, IN Note NVARCHAR(50), OUT ItemID INT)"
                + " BEGIN INSERT INTO util_Item (Name, Qty, Note) VALUES (Name, Qty, Note); SET ItemID = LAST_INSERT_ID(); END");
            return db;
        }

        static int Insert(Database db, string name, int qty, DbTransaction transaction = null)
        {
            DbCommand command = db.GetStoredProcCommand("util_spItemInsert");
            db.AddInParameter(command, "@Name", DbType.String, name);
            db.AddInParameter(command, "@Qty", DbType.Int32, qty);
            db.AddOutParameter(command, "@ItemID", DbType.Int32, 4);
            db.ExecuteNonQuery(command, transaction);
            return Converter.ToInt(db.GetParameterValue(command, "@ItemID"));
        }

        static object Scalar(Database db, string sql) => db.ExecuteScalar(CommandType.Text, sql);

        /// <summary>Runs a text command on the item whose id is given as @ItemID.</summary>
        static object Scalar(Database db, string sql, int id, DbTransaction transaction = null)
        {
            DbCommand command = db.GetSqlStringCommand(sql);
            db.AddInParameter(command, "@ItemID", DbType.Int32, id);
            return db.ExecuteScalar(command, transaction);
        }

        [Fact]
        public void StoredProcedureTakesParametersAndGivesItsOutputParameter()
        {
            Database db = OBROTRA();

            int id = Insert(db, "Caneta", 7);

            Assert.True(id > 0);
            Assert.Equal("Caneta", Scalar(db, "SELECT Name FROM util_Item WHERE ItemID = @ItemID", id));
            Assert.Equal(7, Scalar(db, "SELECT Qty FROM util_Item WHERE ItemID = @ItemID", id));
            // @Note was not handed in: like a SQL Server parameter default, it arrives as NULL.
            Assert.Equal(DBNull.Value, Scalar(db, "SELECT Note FROM util_Item WHERE ItemID = @ItemID", id));
        }

        [Fact]
        public void TextCommandInTSqlFormRunsOnMariaDB()
        {
            Database db = OBROTRA();
            string name = "Lápis " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Insert(db, name, 1);
            int last = Insert(db, name, 2);

            DbCommand command = db.GetSqlStringCommand("SELECT ISNULL((SELECT TOP 1 ItemID FROM [dbo].[util_Item] WHERE Name = @Name ORDER BY ItemID DESC), 0)");
            db.AddInParameter(command, "@Name", DbType.String, name);
            Assert.Equal(last, Converter.ToInt(db.ExecuteScalar(command)));

            command = db.GetSqlStringCommand("SELECT COUNT(*) FROM dbo.util_Item WHERE Name = @Name AND LEN(Name) > 0 AND GETDATE() IS NOT NULL");
            db.AddInParameter(command, "@Name", DbType.String, name);
            Assert.Equal(2, (int)db.ExecuteScalar(command));
        }

        [Fact]
        public void DataSetLoadsAndItsChangesAreWrittenBack()
        {
            Database db = OBROTRA();
            int id = Insert(db, "Borracha", 3);
            DbCommand select = db.GetSqlStringCommand("SELECT ItemID, Name, Qty FROM util_Item WHERE ItemID = @ItemID");
            db.AddInParameter(select, "@ItemID", DbType.Int32, id);
            DataSet ds = new DataSet();

            db.LoadDataSet(select, ds, "Item");
            ds.Tables["Item"].Rows[0]["Qty"] = 30;
            ds.Tables["Item"].Rows.Add(DBNull.Value, "Régua", 4);
            DbCommand update = db.GetSqlStringCommand("UPDATE util_Item SET Qty = @Qty WHERE ItemID = @ItemID");
            db.AddInParameter(update, "@Qty", DbType.Int32, "Qty", DataRowVersion.Current);
            db.AddInParameter(update, "@ItemID", DbType.Int32, "ItemID", DataRowVersion.Original);
            DbCommand insert = db.GetSqlStringCommand("INSERT INTO util_Item (Name, Qty) VALUES (@Name, @Qty)");
            db.AddInParameter(insert, "@Name", DbType.String, "Name", DataRowVersion.Current);
            db.AddInParameter(insert, "@Qty", DbType.Int32, "Qty", DataRowVersion.Current);

            Assert.Equal(2, db.UpdateDataSet(ds, "Item", insert, update, null, UpdateBehavior.Standard));
            Assert.Equal(30, Scalar(db, "SELECT Qty FROM util_Item WHERE ItemID = @ItemID", id));
            Assert.Equal(4, Scalar(db, "SELECT Qty FROM util_Item WHERE ItemID > @ItemID AND Name = 'Régua'", id));
        }

        [Fact]
        public void WorkInATransactionThatRollsBackIsUndone()
        {
            Database db = OBROTRA();

            DbTransaction transaction = cm.BeginTransaction(db);
            int id = Insert(db, "Agrafador", 1, transaction);
            Assert.Equal(1, Scalar(db, "SELECT COUNT(*) FROM util_Item WHERE ItemID = @ItemID", id, transaction));
            cm.RollBackTransaction();

            Assert.Equal(0, Scalar(db, "SELECT COUNT(*) FROM util_Item WHERE ItemID = @ItemID", id));
        }

        [Fact]
        public void ServerInfoKeepsTheSharedTransactionSoItsRollbackClosesTheConnection()
        {
            Database db = OBROTRA();
            DbTransaction transaction = cm.BeginTransaction(db);
            DbConnection connection = transaction.Connection;

            string name = cm.OBROTRADataBase;
            cm.OBROTRADataBase = "OBROTRA01";
            try
            {
                Assert.Equal("OBROTRA01", cm.GetServerInfo()["DATABASE"]);
            }
            finally
            {
                cm.OBROTRADataBase = name;
                cm.RollBackTransaction();
            }

            Assert.Equal(ConnectionState.Closed, connection.State);
        }

        [Fact]
        public void ConnectionNamesOfTheJobsReachTheirDatabases()
        {
            // 014 registers the company being processed under FensatiaGestUtilizadores; its documents and options
            // are then read through RemoteKGConnection and Scripts, the company list through Master.
            cm.AddDatabase(EnumConnection.FensatiaGestUtilizadores, "FensatiaGest002");

            Assert.Equal("fensatiagest002", Scalar(cm.GetDatabase(EnumConnection.RemoteKGConnection), "SELECT LOWER(DATABASE())"));
            Assert.Equal("fensatiagest002", Scalar(cm.GetDatabase(EnumConnection.Scripts, false), "SELECT LOWER(DATABASE())"));
            Assert.Equal("fensatiagestmaster", Scalar(cm.GetDatabase(EnumConnection.Master), "SELECT LOWER(DATABASE())"));
            Assert.Equal("obrotra01", Scalar(cm.GetDatabase(EnumConnection.OBROTRA), "SELECT LOWER(DATABASE())"));
        }
    }
}
