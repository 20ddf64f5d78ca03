/*
 * Reads and edits map definitions and saved map layouts in the configuration database, using one
 * static Database handle shared by every method. Map definitions, their SQL and that SQL's
 * parameters come from stored procedures as open readers. Layouts are read and written with SQL
 * text against the MapaLayout table. Layouts form a tree through IDMapaLayoutPai and carry a level
 * (Nivel) and a position (Ordem); the layout queries sort by these, and spMoveMapaLayout is called
 * when a layout changes parent. Every method that returns an IDataReader hands the caller an open
 * reader, which the caller must close.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Mapa
{
    public class MapaConfigDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once, on first use of the class, and used by every method here.
        /// </summary>
        private static Database _dbConfig = ConnectionManager.GetInstance().DBConfigInstance();

        public static IDataReader Get(int mapaID)
        {
            return SPExecuteReaderWithSingleID(_dbConfig, "spMapaGet", "@IDMapa", mapaID);
        }

        /// <summary>
        /// Passes the application, the user and the culture key to spMapaDisponivelByAplicacao; the
        /// reader lists the maps that procedure returns for them.
        /// </summary>
        public static IDataReader GetMapas(int aplicacaoID, int idUser, string cultureKey)
        {
            DbCommand dbCommand = _dbConfig.GetStoredProcCommand("spMapaDisponivelByAplicacao");

            SPAddInParameter(_dbConfig, dbCommand, "@IDAplicacao", aplicacaoID);
            SPAddInParameter(_dbConfig, dbCommand, "@IDUser", idUser);
            SPAddInParameter(_dbConfig, dbCommand, "@CultureKey", cultureKey);
            return _dbConfig.ExecuteReader(dbCommand);
        }

        #region SQL

        public static IDataReader GetMapaSQLByMapa(int mapaID)
        {
            return SPExecuteReaderWithSingleID(_dbConfig, "spMapaSQLSelectByMapa", "@IDMapa", mapaID);
        }
        public static IDataReader GetMapaSQLByMapa(int idMap, int level)
        {
            DbCommand dbCommand = _dbConfig.GetStoredProcCommand("spMapaSQLSelectByMapa");
            SPAddInParameter(_dbConfig, dbCommand, "@IDMapa", idMap);
            SPAddInParameter(_dbConfig, dbCommand, "@Level", level);

            return _dbConfig.ExecuteReader(dbCommand);
        }

        public static IDataReader GetMapaSQLParamByMapaSQL(int mapaSQLID)
        {
            return SPExecuteReaderWithSingleID(_dbConfig, "spMapaSQLParamSelectByMapaSQL", "@IDMapaSQL", mapaSQLID);
        }

        #endregion SQL

        #region MapLayout

        /// <summary>
        /// Returns layouts owned by this user or by nobody (IDKSIUser NULL). Because of the left
        /// join, a layout is kept when its map is linked to this application, or when no
        /// MapaAplicacao row matches at all, which includes layouts with no map. For a map linked
        /// to several applications, only the row for this application passes. IDMapa comes back as
        /// 0 instead of NULL, and rows are sorted by Nivel, then Ordem.
        /// </summary>
        public static IDataReader GetMapaLayout(int idUtilizador, int idAplicacao)
        {
            string sql = "SELECT ml.[IDMapaLayout], ml.[Nome], ml.[Descricao], ml.[Ordem], ml.[Nivel], isnull(ml.[IDMapa],0) as IDMapa, ml.[Layout], ml.[IDKSIUser], ml.[IDMapaLayoutPai] FROM MapaLayout as ml " +
                               " left JOIN MapaAplicacao as ma ON ma.IDMapa = ml.IDMapa " +
                               "WHERE (ml.IDKSIUser = " + idUtilizador + " " +
                               "OR ml.IDKSIUser IS NULL) " +
                               "and (( ma.IDAplicacao = " + idAplicacao + " and ma.IDMapa is not null) or (ma.IDMapa is null)) " +
                               "ORDER BY ml.Nivel,ml.Ordem";

            return SQLExecuteReader(_dbConfig, sql);
        }

        /// <summary>
        /// Uses the same columns, application filter and sort as GetMapaLayout(int, int). The
        /// difference is that, instead of ownerless layouts, it adds the layout whose IDMapaLayout
        /// is 1, whoever owns it.
        /// </summary>
        public static IDataReader GetUserMapaLayout(int idUtilizador, int idAplicacao)
        {
            string sql = "SELECT ml.[IDMapaLayout], ml.[Nome], ml.[Descricao], ml.[Ordem], ml.[Nivel], isnull(ml.[IDMapa],0) as IDMapa, ml.[Layout], ml.[IDKSIUser], ml.[IDMapaLayoutPai] FROM MapaLayout as ml " +
                               " left JOIN MapaAplicacao as ma ON ma.IDMapa = ml.IDMapa " +
                               "WHERE (ml.IDKSIUser = " + idUtilizador + " OR ml.IDMapaLayout = 1) " +
                               "and (( ma.IDAplicacao = " + idAplicacao + " and ma.IDMapa is not null) or (ma.IDMapa is null)) " +
                               "ORDER BY ml.Nivel,ml.Ordem";

            return SQLExecuteReader(_dbConfig, sql);
        }

        /// <summary>
        /// Gets a layout
        /// </summary>
        /// <param name="idMapaLayout">ID of the layout</param>
        public static IDataReader GetMapaLayout(int idMapaLayout)
        {
            string sql = "SELECT * FROM MapaLayout where IDMapaLayout = " + idMapaLayout;

            return SQLExecuteReader(_dbConfig, sql);
        }

        /// <summary>
        /// Inserts one layout row and returns its new key. For idMapaLayoutPai, idMapaOrigem and
        /// idUtilizador, the value -1 stores NULL in the column. For example, a top-level layout
        /// saved for no user passes -1 as both parent and user.
        /// </summary>
        public static int InsertMapaLayout(int idMapaLayoutPai, string nome, string descricao, int ordem, int nivel, int idMapaOrigem, byte[] layoutArray, int idUtilizador)
        {
            string sql = "INSERT INTO MapaLayout (Nome, Descricao, Ordem, Nivel, IDMapa, Layout, IDMapaLayoutPai, IDKSIUser) " +
                              "VALUES(@Nome, @Descricao, @Ordem, @Nivel, @IDMapa, @Layout, @IDMapaLayoutPai, @IDKSIUser) " +
                              "SELECT @@IDENTITY";



            DbCommand dbCommand = _dbConfig.GetSqlStringCommand(sql);

            _dbConfig.AddInParameter(dbCommand, "@Nome", DbType.String, nome);
            _dbConfig.AddInParameter(dbCommand, "@Descricao", DbType.String, descricao);
            _dbConfig.AddInParameter(dbCommand, "@Ordem", DbType.Int32, ordem);
            _dbConfig.AddInParameter(dbCommand, "@Nivel", DbType.Int32, nivel);
            // -1 is the only value mapped to NULL; 0 or any other number is stored as given.
            if (idMapaOrigem != -1)
            {
                _dbConfig.AddInParameter(dbCommand, "@IDMapa", DbType.Int32, idMapaOrigem);
            }
            else
            {
                _dbConfig.AddInParameter(dbCommand, "@IDMapa", DbType.Int32, null);
            }

            _dbConfig.AddInParameter(dbCommand, "@Layout", DbType.Binary, layoutArray);

            if (idMapaLayoutPai != -1)
            {
                _dbConfig.AddInParameter(dbCommand, "@IDMapaLayoutPai", DbType.Int32, idMapaLayoutPai);
            }
            else
            {
                _dbConfig.AddInParameter(dbCommand, "@IDMapaLayoutPai", DbType.Int32, null);
            }

            if (idUtilizador != -1)
            {
                _dbConfig.AddInParameter(dbCommand, "@IDKSIUser", DbType.Int32, idUtilizador);
            }
            else
            {
                _dbConfig.AddInParameter(dbCommand, "@IDKSIUser", DbType.Int32, null);
            }

            // The trailing SELECT @@IDENTITY makes the command return the new key as a scalar,
            // which is turned into text and parsed back into an int.
            return int.Parse(_dbConfig.ExecuteScalar(dbCommand).ToString());
        }

        public static void DeleteMapLayout(int idMapLayout)
        {
            // A missing id deletes nothing and raises no error.
            string sql = "DELETE FROM MapaLayout WHERE IDMapaLayout = " + idMapLayout;
            SQLExecuteNonQuery(_dbConfig, sql);
        }

        /// <summary>
        /// Writes the new name to both Nome and Descricao; a null name is stored as an empty
        /// string.
        /// </summary>
        public static void UdateNameMapLayout(int idMapLayout, string newName)
        {
            string sql = "UPDATE MapaLayout SET Nome = @Nome, Descricao = @Nome WHERE IDMapaLayout = @IDMapLayout";
            DbCommand dbCommand = _dbConfig.GetSqlStringCommand(sql);

            _dbConfig.AddInParameter(dbCommand, "@Nome", DbType.String, newName ?? string.Empty);
            _dbConfig.AddInParameter(dbCommand, "@IDMapLayout", DbType.Int32, idMapLayout);

            _dbConfig.ExecuteNonQuery(dbCommand);
        }

        public static bool hasCorporatePermission(int idOBROTRAUser)
        {
            bool hasPerm;
            // The query returns a bit: 1 when the user is in the group whose Name is
            // 'Administradores', otherwise 0. SQLExecuteBool turns that bit into the result.
            string sql = "if(exists( SELECT * FROM OBROTRAUserGroup WHERE (IDKSIUser =" + idOBROTRAUser + ") and (IDKSIGroup = (SELECT IDKSIGroup FROM OBROTRAGroup WHERE Name = 'Administradores')) )) begin select cast(1 as bit) end else begin select cast(0 as bit) end";
            hasPerm = SQLExecuteBool(_dbConfig, sql);
            return hasPerm;
        }

        public static void UpdateMapLayoutParent(int iIDMapLayout, int iIDParent, int iLevel, int iDiferenceLevel)
        {
            // Sends the layout id, the new parent id and the level difference to spMoveMapaLayout.
            DbCommand dbCommand = _dbConfig.GetStoredProcCommand("spMoveMapaLayout");
            _dbConfig.AddInParameter(dbCommand, "IDMapLayout", DbType.Int32, iIDMapLayout);
            _dbConfig.AddInParameter(dbCommand, "IDNewMapLayoutParent", DbType.Int32, iIDParent);
            _dbConfig.AddInParameter(dbCommand, "DiferenceLevel", DbType.Int32, iDiferenceLevel);
            // The reader returned here is not read, only closed.
            using (IDataReader reader = _dbConfig.ExecuteReader(dbCommand))
            {
            }
        }

        public static void UpdateMapLayout(int iIDMapLayout, byte[] layout)
        {
            string sql = "UPDATE MapaLayout SET layout = @Layout WHERE IDMapaLayout = @IDMapLayout";
            DbCommand dbCommand = _dbConfig.GetSqlStringCommand(sql);

            _dbConfig.AddInParameter(dbCommand, "@IDMapLayout", DbType.Int32, iIDMapLayout);
            _dbConfig.AddInParameter(dbCommand, "@Layout", DbType.Binary, layout);

            // ExecuteScalar runs the UPDATE, and its return value is thrown away.
            _dbConfig.ExecuteScalar(dbCommand);
        }

        #endregion


    }
}
