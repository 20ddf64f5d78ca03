/*
 * Runs the lote stored procedures as static calls through Enterprise Library's Database API.
 * Insert, Update, Delete and ExisteMovimento each come as a pair: a short overload takes the
 * default Database from ConnectionManager and passes a null transaction, and a full one accepts a
 * Database and an optional DbTransaction so a caller can group several writes. SearchDataSet pairs
 * the same way but without a transaction, and Get takes no Database at all. Commands are filled
 * with named input parameters, some added only when they hold a set value. Single-id operations go
 * through helpers inherited from BaseDataAccess.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Lote
{
    public class LoteDataAccess : BaseDataAccess
    {
        #region GET
        /// <summary>
        /// Reads one lote through the inherited single-id reader helper. It has no overload taking
        /// a Database or transaction.
        /// </summary>
        public static IDataReader Get(int loteID)
        {
            return SPExecuteReaderWithSingleID("spLoteGet", "@loteID", loteID);
        }

        #endregion

        #region SELECT

        /// <summary>
        /// This convenience overload resolves the default Database from ConnectionManager and
        /// forwards every filter unchanged.
        /// </summary>
        public static DataSet SearchDataSet(string descricao, string refKGest, string refInterna, int disponivel, string operadorQ, double quantidade, string operadorS, double stock, string nome, string prodRefKGest, string prodRefInterna, int grupoID, int familiaID, int subFamiliaID, int produtoTipoID, int distribuicao, int vasilhame)
        {
            return SearchDataSet(ConnectionManager.GetInstance().DBInstance(), descricao, refKGest, refInterna, disponivel, operadorQ, quantidade, operadorS, stock,
                                 nome, prodRefKGest, prodRefInterna, grupoID, familiaID, subFamiliaID, produtoTipoID, distribuicao, vasilhame);
        }

        /// <summary>
        /// Sends each filter as a named input of spLoteSearch and returns every result set the
        /// procedure produces in one DataSet. No filter is skipped here, so the procedure alone
        /// decides how an empty string or zero is treated. operadorQ and operadorS are sent as
        /// strings next to the quantity and stock values.
        /// </summary>
        public static DataSet SearchDataSet(Database db, string descricao, string refKGest, string refInterna, int disponivel, string operadorQ, double quantidade, string operadorS, double stock, string nome, string prodRefKGest, string prodRefInterna, int grupoID, int familiaID, int subFamiliaID, int produtoTipoID, int distribuicao, int vasilhame)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spLoteSearch");

            db.AddInParameter(dbCommand, "@Descricao", DbType.String, descricao);
            db.AddInParameter(dbCommand, "@RefKGest", DbType.String, refKGest);
            db.AddInParameter(dbCommand, "@RefInterna", DbType.String, refInterna);
            db.AddInParameter(dbCommand, "@Disponivel", DbType.Int32, disponivel);
            db.AddInParameter(dbCommand, "@Quantidade", DbType.Double, quantidade);
            db.AddInParameter(dbCommand, "@OperadorQ", DbType.String, operadorQ);
            db.AddInParameter(dbCommand, "@Stock", DbType.Double, stock);
            db.AddInParameter(dbCommand, "@OperadorS", DbType.String, operadorS);
            db.AddInParameter(dbCommand, "@Nome", DbType.String, nome);
            db.AddInParameter(dbCommand, "@ProdRefKGest", DbType.String, prodRefKGest);
            db.AddInParameter(dbCommand, "@ProdRefInterna", DbType.String, prodRefInterna);
            db.AddInParameter(dbCommand, "@GrupoID", DbType.Int32, grupoID);
            db.AddInParameter(dbCommand, "@FamiliaID", DbType.Int32, familiaID);
            db.AddInParameter(dbCommand, "@SubFamiliaID", DbType.Int32, subFamiliaID);
            db.AddInParameter(dbCommand, "@ProdutoTipoID", DbType.Int32, produtoTipoID);
            db.AddInParameter(dbCommand, "@Distribuicao", DbType.Boolean, distribuicao);
            db.AddInParameter(dbCommand, "@Vasilhame", DbType.Int32, vasilhame);

            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region INSERT
        /// <summary>
        /// This default-connection overload passes null as the transaction, so the insert runs on
        /// its own.
        /// </summary>
        public static int Insert(string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade, int unidadeID,
                                int ivaID, decimal precoEur, int moedaID, decimal cambioEur, decimal precoMoeda, bool disponivel, string refLoteFornecedor,
                                DateTime dataCriacao, DateTime dataValidade, int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            return Insert(ConnectionManager.GetInstance().DBInstance(), null, descricao, produtoID, refInterna, refContabiliadade, quantidade, unidadeID, ivaID,
                          precoEur, moedaID, cambioEur, precoMoeda, disponivel, refLoteFornecedor, dataCriacao, dataValidade, loteConfiguracaoID, loteCategoriaID,
                          loteCalibreID, loteOrigemID);
        }

        /// <summary>
        /// Builds the named inputs of spLoteInsert and returns its scalar result. The full overload
        /// lets the insert join a caller's transaction.
        /// </summary>
        public static int Insert(Database db, DbTransaction trans, string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade, int unidadeID,
                                 int ivaID, decimal precoEur, int moedaID, decimal cambioEur, decimal precoMoeda, bool disponivel, string refLoteFornecedor,
                                 DateTime dataCriacao, DateTime dataValidade, int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spLoteInsert");

            db.AddInParameter(dbCommand, "@Descricao", DbType.String, descricao);
            db.AddInParameter(dbCommand, "@Disponivel", DbType.Boolean, disponivel);
            db.AddInParameter(dbCommand, "@RefInterna", DbType.String, refInterna);
            db.AddInParameter(dbCommand, "@RefContabilidade", DbType.String, refContabiliadade);

            db.AddInParameter(dbCommand, "@ProdutoID", DbType.Int32, produtoID);
            db.AddInParameter(dbCommand, "@PrecoEur", DbType.Currency, precoEur);
            db.AddInParameter(dbCommand, "@MoedaID", DbType.Int32, moedaID);
            db.AddInParameter(dbCommand, "@CambioEur", DbType.Decimal, cambioEur);
            db.AddInParameter(dbCommand, "@PrecoMoeda", DbType.Currency, precoMoeda);
            db.AddInParameter(dbCommand, "@IvaID", DbType.Int32, ivaID);
            db.AddInParameter(dbCommand, "@LoteConfiguracaoID", DbType.Int32, loteConfiguracaoID);

            // The category, calibre and origin ids are optional. A value of 0 or below leaves the
            // parameter out of the call instead of sending 0. For example, loteCalibreID = 0 means
            // no @LoteCalibreID parameter is added at all.
            if (loteCategoriaID > 0) { db.AddInParameter(dbCommand, "@LoteCategoriaID", DbType.Int32, loteCategoriaID); }
            if (loteCalibreID > 0) { db.AddInParameter(dbCommand, "@LoteCalibreID", DbType.Int32, loteCalibreID); }
            if (loteOrigemID > 0) { db.AddInParameter(dbCommand, "@LoteOrigemID", DbType.Int32, loteOrigemID); }

            db.AddInParameter(dbCommand, "@RefLoteFornecedor", DbType.String, refLoteFornecedor);
            db.AddInParameter(dbCommand, "@Quantidade", DbType.Double, quantidade);
            db.AddInParameter(dbCommand, "@UnidadeID", DbType.Int32, unidadeID);

            // DateTime.MinValue, which is also default(DateTime), marks a date as unset, and only
            // later dates are sent. An unset dataCriacao therefore adds no @DataCriacao parameter.
            if (dataCriacao > DateTime.MinValue)
                db.AddInParameter(dbCommand, "@DataCriacao", DbType.DateTime, dataCriacao);
            if (dataValidade > DateTime.MinValue)
                db.AddInParameter(dbCommand, "@DataValidade", DbType.DateTime, dataValidade);

            // With a transaction, the scalar runs inside it and commits or rolls back with the
            // caller's other work. Without one, the Database uses its own connection.
            // ExecuteScalar returns the first column of the first row, and the int cast throws if
            // that value is null or not an int.
            if (trans != null)
                return (int)db.ExecuteScalar(dbCommand, trans);
            else
                return (int)db.ExecuteScalar(dbCommand);
        }

        #endregion

        #region UPDATE
        /// <summary>
        /// Default-connection overload of Update, run with no transaction.
        /// </summary>
        public static void Update(int loteID, string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade, int unidadeID,
            int ivaID, decimal precoEur, int moedaID, decimal cambioEur, decimal precoMoeda, bool disponivel, string refLoteFornecedor,
            DateTime dataCriacao, DateTime dataValidade, int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            Update(ConnectionManager.GetInstance().DBInstance(), null, loteID, descricao, produtoID, refInterna,
                refContabiliadade, quantidade, unidadeID, ivaID, precoEur, moedaID, cambioEur, precoMoeda, disponivel, refLoteFornecedor,
                dataCriacao, dataValidade, loteConfiguracaoID, loteCategoriaID, loteCalibreID, loteOrigemID);
        }

        public static void Update(Database db, DbTransaction trans, int loteID, string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade, int unidadeID,
            int ivaID, decimal precoEur, int moedaID, decimal cambioEur, decimal precoMoeda, bool disponivel, string refLoteFornecedor,
            DateTime dataCriacao, DateTime dataValidade, int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spLoteUpdate");
            
            db.AddInParameter(dbCommand, "@loteID", DbType.Int32, loteID);
            db.AddInParameter(dbCommand, "@Descricao", DbType.String, descricao);
            db.AddInParameter(dbCommand, "@Disponivel", DbType.Boolean, disponivel);
            db.AddInParameter(dbCommand, "@RefInterna", DbType.String, refInterna);
            db.AddInParameter(dbCommand, "@RefContabilidade", DbType.String, refContabiliadade);

            db.AddInParameter(dbCommand, "@ProdutoID", DbType.Int32, produtoID);
            db.AddInParameter(dbCommand, "@PrecoEur", DbType.Currency, precoEur);
            db.AddInParameter(dbCommand, "@MoedaID", DbType.Int32, moedaID);
            db.AddInParameter(dbCommand, "@CambioEur", DbType.Decimal, cambioEur);
            db.AddInParameter(dbCommand, "@PrecoMoeda", DbType.Currency, precoMoeda);
            db.AddInParameter(dbCommand, "@IvaID", DbType.Int32, ivaID);
            db.AddInParameter(dbCommand, "@LoteConfiguracaoID", DbType.Int32, loteConfiguracaoID);

            if (loteCategoriaID > 0) { db.AddInParameter(dbCommand, "@LoteCategoriaID", DbType.Int32, loteCategoriaID); }
            if (loteCalibreID > 0) { db.AddInParameter(dbCommand, "@LoteCalibreID", DbType.Int32, loteCalibreID); }
            if (loteOrigemID > 0) { db.AddInParameter(dbCommand, "@LoteOrigemID", DbType.Int32, loteOrigemID); }

            db.AddInParameter(dbCommand, "@RefLoteFornecedor", DbType.String, refLoteFornecedor);
            db.AddInParameter(dbCommand, "@Quantidade", DbType.Double, quantidade);
            db.AddInParameter(dbCommand, "@UnidadeID", DbType.Int32, unidadeID);

            if (dataCriacao > DateTime.MinValue)
                db.AddInParameter(dbCommand, "@DataCriacao", DbType.DateTime, dataCriacao);
            if (dataValidade > DateTime.MinValue)
                db.AddInParameter(dbCommand, "@DataValidade", DbType.DateTime, dataValidade);

            // Transaction handling matches Insert: the command joins the given transaction or
            // otherwise runs alone.
            if (trans != null)
                db.ExecuteNonQuery(dbCommand, trans);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region DELETE

        /// <summary>
        /// Runs on the default Database with no transaction.
        /// </summary>
        public static void Delete(int loteID)
        {
            Delete(ConnectionManager.GetInstance().DBInstance(), null, loteID);
        }
        public static void Delete(Database db, DbTransaction trans, int loteID)
        {
            // Delegates to the inherited helper, passing the procedure name, the parameter name
            // and the id.
            SPExecuteNonQueryWithSingleID(db, trans, "spLoteDelete", "@loteID", loteID);
        }

        #endregion

        #region EXISTE

        /// <summary>
        /// Default-connection form of the movement check, run with no transaction.
        /// </summary>
        public static int ExisteMovimento(int loteID)
        {
            return ExisteMovimento(ConnectionManager.GetInstance().DBInstance(), null, loteID);
        }

        public static int ExisteMovimento(Database db, DbTransaction trans, int loteID)
        {
            // Returns the int that the inherited scalar helper produces for spLoteExisteMovimento
            // with this id, inside the transaction when one is given.
            return SPExecuteScalarWithSingleID(db, trans, "spLoteExisteMovimento", "@loteID", loteID);
        }

        #endregion
    }
}
