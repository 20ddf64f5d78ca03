/*
 * Wraps product stored procedures as static methods that return `DataSet`s, new IDs, or nothing.
 * Methods pick one of three connections: `GetAll` uses the `LocalProduto` connection, the
 * name-based `Insert` uses `Remote`, and the rest use the default `DBInstance`. Parameters are
 * added in two ways: `db.AddInParameter` with an explicit `DbType`, or the inherited
 * `SPAddInParameter` helper, which is given only a name and a value. The detailed `Insert` sends
 * an optional value only when it is non-empty or positive. The inventory, category and
 * stock-at-date methods run through the inherited `SQLExecuteDataSet` and `SQLExecuteNonQuery`
 * helpers.
 */
using System;
using System.Data;
using OBROTRA.Util;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Produto
{
    /// <summary>
    /// Holds only static members and relies on the command helpers inherited from `BaseDataAccess`.
    /// </summary>
    public class ProdutoDataAccess : BaseDataAccess 
    {
        #region Get Methods

        /// <summary>
        /// Uses the `LocalProduto` connection and passes -1 as the entity type, where the other
        /// overload takes a caller-supplied value.
        /// </summary>
        public static DataSet GetAll()
        {
            return GetAll(ConnectionManager.GetInstance().GetDatabase(Util.Enums.EnumConnection.LocalProduto), -1);
        }

        public static DataSet GetAll(int idTypeEntity)
        {
            return GetAll(ConnectionManager.GetInstance().GetDatabase(Util.Enums.EnumConnection.LocalProduto), idTypeEntity);
        }

        public static DataSet GetAll(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idTypeEntity)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKGProductGetAll");
            SPAddInParameter(db, dbCommand, "@IDTypeEntity", idTypeEntity);
            return (DataSet)db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region Insert Methods
        /// <summary>
        /// Default-database wrapper with a null transaction, so the new product commits on its own.
        /// </summary>
        public static int Insert(string refKGest, int grupoID, int familiaID, int subFamiliaID, int numeroProprio, int proTipoID, string nome, string descricao, string modelo
            , int classificacaoID, string refInterna, string refContabiliadade, string especificacoes, string imagem, string observacoes
            , string homePage, string email, int marcaID, string referenciaMarca, int unidadeID, int IvaID, int garantiaQtd
            , int garantiaTipoID, bool distribuicao, int periodoDucacao, int periodoDuracaoTipoID, int diaFacturacao, bool periodicidade, double sotckMinimo
            , double stockMaximo, double stockDisponivel, double stockContabilistico, decimal precoCustoMedioPTE, decimal precoCustoMedioEUR, decimal precoInicial
            , int stockInicial, DateTime dataRegisto, int proCorId, int proTamanhoId, string refCodigoBarras, int vasilhame)
        {
            return Insert(ConnectionManager.GetInstance().DBInstance(), null, refKGest, grupoID, familiaID, subFamiliaID, numeroProprio, proTipoID, nome
                                , descricao, modelo, classificacaoID, refInterna, refContabiliadade, especificacoes, imagem, observacoes
                                , homePage, email, marcaID, referenciaMarca, unidadeID, IvaID, garantiaQtd
                                , garantiaTipoID, distribuicao, periodoDucacao, periodoDuracaoTipoID, diaFacturacao, periodicidade, sotckMinimo
                                , stockMaximo, stockDisponivel, stockContabilistico, precoCustoMedioPTE, precoCustoMedioEUR, precoInicial
                                , stockInicial, dataRegisto, proCorId, proTamanhoId, refCodigoBarras, vasilhame);
        }

        public static int Insert(Database db, System.Data.Common.DbTransaction trans, string refKGest, int grupoID, int familiaID, int subFamiliaID, int numeroProprio, int proTipoID, string nome
                        , string descricao, string modelo, int classificacaoID, string refInterna, string refContabiliadade, string especificacoes, string imagem, string observacoes
                        , string homePage, string email, int marcaID, string referenciaMarca, int unidadeID, int IvaID, int garantiaQtd
                        , int garantiaTipoID, bool distribuicao, int periodoDucacao, int periodoDuracaoTipoID, int diaFacturacao, bool periodicidade, double sotckMinimo
                        , double stockMaximo, double stockDisponivel, double stockContabilistico, decimal precoCustoMedioPTE, decimal precoCustoMedioEUR, decimal precoInicial
                        , int stockInicial, DateTime dataRegisto, int proCorId, int proTamanhoId, string refCodigoBarras, int vasilhame)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spProdutoInsert");
            
            // Strings in this method are sent only when non-null and non-empty. For example,
            // `refKGest = ""` behaves the same as `null`: `@RefKGest` is not added.
            if (refKGest != null && refKGest.Length > 0) db.AddInParameter(dbCommand, "@RefKGest", DbType.String, refKGest);
            // Numeric IDs are sent only when greater than zero, so 0 and negative values both mean
            // "omit".
            if (grupoID > 0) db.AddInParameter(dbCommand, "@GrupoID", DbType.Int32, grupoID);
            if (familiaID > 0) db.AddInParameter(dbCommand, "@FamiliaID", DbType.Int32, familiaID);
            if (subFamiliaID > 0) db.AddInParameter(dbCommand, "@SubFamiliaID", DbType.Int32, subFamiliaID);
            if (numeroProprio > 0) db.AddInParameter(dbCommand, "@NumeroProprio", DbType.Int32, numeroProprio);
            if (proTipoID > 0) db.AddInParameter(dbCommand, "@ProTipoID", DbType.Int32, proTipoID);
            if (nome != null && nome.Length > 0) db.AddInParameter(dbCommand, "@Nome", DbType.String, nome);
            // `descricao`, `modelo`, the references, `especificacoes`, `observacoes`, `homePage`,
            // `email` and `referenciaMarca` are always added, even when null or empty.
            db.AddInParameter(dbCommand, "@Descricao", DbType.String, descricao);
            db.AddInParameter(dbCommand, "@Modelo", DbType.String, modelo);
            if (classificacaoID > 0) db.AddInParameter(dbCommand, "@ClassificacaoID", DbType.Int32, classificacaoID);
            db.AddInParameter(dbCommand, "@Ref", DbType.String, refInterna);
            db.AddInParameter(dbCommand, "@RefContabilidade", DbType.String, refContabiliadade);
            db.AddInParameter(dbCommand, "@Especificacoes", DbType.String, especificacoes);
            if (imagem != null && imagem.Length > 0) db.AddInParameter(dbCommand, "@Imagem", DbType.String, imagem);
            db.AddInParameter(dbCommand, "@Observacoes", DbType.String, observacoes);
            db.AddInParameter(dbCommand, "@HomePage", DbType.String, homePage);
            db.AddInParameter(dbCommand, "@Email", DbType.String, email);
            if (marcaID > 0) db.AddInParameter(dbCommand, "@MarcaID", DbType.Int32, marcaID);
            db.AddInParameter(dbCommand, "@ReferenciaMarca", DbType.String, referenciaMarca);
            // `@UnidadeID` and `@IvaID` are always sent, so a 0 here reaches the procedure as 0
            // rather than being omitted.
            db.AddInParameter(dbCommand, "@UnidadeID", DbType.Int32, unidadeID);
            db.AddInParameter(dbCommand, "@IvaID", DbType.Int32, IvaID);
            if (garantiaQtd > 0) db.AddInParameter(dbCommand, "@GarantiaQtd", DbType.Int32, garantiaQtd);
            if (garantiaTipoID > 0) db.AddInParameter(dbCommand, "@GarantiaTipoID", DbType.Int32, garantiaTipoID);
            db.AddInParameter(dbCommand, "@Distribuicao", DbType.Boolean, distribuicao);
            if (periodoDucacao > 0) db.AddInParameter(dbCommand, "@PeriodoDucacao", DbType.Int32, periodoDucacao);
            if (periodoDuracaoTipoID > 0) db.AddInParameter(dbCommand, "@PeriodoDuracaoTipoID", DbType.Int32, periodoDuracaoTipoID);
            if (diaFacturacao > 0) db.AddInParameter(dbCommand, "@DiaFacturacao", DbType.Int32, diaFacturacao);
            db.AddInParameter(dbCommand, "@Periodicidade", DbType.Boolean, periodicidade);
            // Stock quantities and prices follow the positive-only rule. For example, `sotckMinimo
            // = 0.0` or `-1` is omitted, while `0.5` is sent; a negative opening stock therefore
            // cannot be recorded through these parameters.
            if (sotckMinimo > 0) db.AddInParameter(dbCommand, "@SotckMinimo", DbType.Double, sotckMinimo);
            if (stockMaximo > 0) db.AddInParameter(dbCommand, "@StockMaximo", DbType.Double, stockMaximo);
            if (stockDisponivel > 0) db.AddInParameter(dbCommand, "@StockDisponivel", DbType.Double, stockDisponivel);
            if (stockContabilistico > 0) db.AddInParameter(dbCommand, "@StockContabilistico", DbType.Double, stockContabilistico);
            if (precoCustoMedioPTE > 0) db.AddInParameter(dbCommand, "@PrecoCustoMedioPTE", DbType.Currency, precoCustoMedioPTE);
            if (precoCustoMedioEUR > 0) db.AddInParameter(dbCommand, "@PrecoCustoMedioEUR", DbType.Currency, precoCustoMedioEUR);
            if (precoInicial > 0) db.AddInParameter(dbCommand, "@PrecoInicial", DbType.Currency, precoInicial);
            if (stockInicial > 0) db.AddInParameter(dbCommand, "@StockInicial", DbType.Int32, stockInicial);
            // `dataRegisto` is added unconditionally, unlike the optional values above and unlike
            // the date handling in `LoteDataAccess`.
            db.AddInParameter(dbCommand, "@DataRegisto", DbType.DateTime, dataRegisto);
            if (proCorId > 0) db.AddInParameter(dbCommand, "@ProCorId", DbType.Int32, proCorId);
            if (proTamanhoId > 0) db.AddInParameter(dbCommand, "@ProTamanhoId", DbType.Int32, proTamanhoId);
            if (refCodigoBarras != null && refCodigoBarras.Length > 0) db.AddInParameter(dbCommand, "@RefCodigoBarras", DbType.String, refCodigoBarras);
            // `vasilhame` is always sent, so 0 reaches the procedure as a real value.
            db.AddInParameter(dbCommand, "@Vasilhame", DbType.Int32, vasilhame);

            // With a transaction, the command runs on that transaction's connection; without one,
            // `Database` manages its own connection for this call.
            if (trans != null)
                return (int)db.ExecuteScalar(dbCommand, trans);
            else
                return (int)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Uses the `Remote` connection rather than the default one, and takes category and product
        /// names as text instead of IDs.
        /// </summary>
        public static int Insert(string group, string family, string subfamily, string product, string type, decimal tax, int idTypeEntity)
        {
            return Insert(ConnectionManager.GetInstance().GetDatabase(Util.Enums.EnumConnection.Remote), group, family, subfamily, product, type, tax, idTypeEntity);
        }
        public static int Insert(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string group, string family, string subfamily, string product, string type, decimal tax, int idTypeEntity)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spProductInsert");
            SPAddInParameter(db, dbCommand, "@Group", group);
            SPAddInParameter(db, dbCommand, "@Family", family);
            SPAddInParameter(db, dbCommand, "@SubFamily", subfamily);
            SPAddInParameter(db, dbCommand, "@Product", product);
            SPAddInParameter(db, dbCommand, "@Type", type);
            SPAddInParameter(db, dbCommand, "@Iva", tax);
            SPAddInParameter(db, dbCommand, "@IDTypeEntity", idTypeEntity);
            object idExecuted = db.ExecuteScalar(dbCommand);
            return Converter.ToInt(idExecuted);
        }
        #endregion

        #region Validation

        /// <summary>
        /// Default-database wrapper with no transaction.
        /// </summary>
        public static int ExisteContaCorrente(int produtoID)
        {
            return ExisteContaCorrente(ConnectionManager.GetInstance().DBInstance(), null, produtoID);
        }

        /// <summary>
        /// Returns the integer from the inherited scalar helper. The procedure name
        /// `spProdutoExisteContaCorrrente` must stay spelled as written to match the database
        /// object.
        /// </summary>
        public static int ExisteContaCorrente(Microsoft.Practices.EnterpriseLibrary.Data.Database db, System.Data.Common.DbTransaction trans, int produtoID)
        {
            return SPExecuteScalarWithSingleID(db, trans, "spProdutoExisteContaCorrrente", "@ProdutoID", produtoID);
        }


        #endregion

        #region Inventory

        /// <summary>
        /// Runs on the default database.
        /// </summary>
        public static DataSet GetInventory(DateTime dtInventario)
        {
            return GetInventory(ConnectionManager.GetInstance().DBInstance(), dtInventario);
        }

        /// <summary>
        /// `dtInventario` is sent as a full `DateTime`, so any time component is passed to
        /// `spProdutoGetInventario` as-is.
        /// </summary>
        public static DataSet GetInventory(Database db, DateTime dtInventario)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spProdutoGetInventario");
            db.AddInParameter(dbCommand, "@DataInventario", DbType.DateTime, dtInventario);
            return SQLExecuteDataSet(db, dbCommand);
        }

        #endregion

        #region Set Products in category

        /// <summary>
        /// Default-database wrapper with no transaction.
        /// </summary>
        public static void UpdateCategoryInClause(int IDProductCategory, string sProductInClause)
        {
            UpdateCategoryInClause(ConnectionManager.GetInstance().DBInstance(), IDProductCategory, sProductInClause);
        }

        public static void UpdateCategoryInClause(Database db, int IDProductCategory, string sProductInClause)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spProdutoUpdateCategoria");
            db.AddInParameter(dbCommand, "@IDProductCategory", DbType.Int32, IDProductCategory);
            db.AddInParameter(dbCommand, "@ProdutoIDinClause", DbType.String, sProductInClause);
            SQLExecuteNonQuery(db, dbCommand);
        }

        #endregion

        #region Manage Product Inventories

        /// <summary>
        /// This is the only way in from outside the class, because the `Database` overload is
        /// private; callers cannot choose the connection or a transaction.
        /// </summary>
        public static void SetInventoryAtDate(int produtoID, decimal dExistencias, decimal dCustoMedio, DateTime data)
        {
            SetInventoryAtDate( ConnectionManager.GetInstance().DBInstance(), produtoID, dExistencias, dCustoMedio, data);
        }

        private static void SetInventoryAtDate(Database db, int produtoID, decimal dExistencias, decimal dCustoMedio, DateTime data)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spProductInventoryInsert");
            SPAddInParameter(db, dbCommand, "@ProdutoID", produtoID);
            SPAddInParameter(db, dbCommand, "@Existencias", dExistencias);
            SPAddInParameter(db, dbCommand, "@PrecoMedio", dCustoMedio);
            SPAddInParameter(db, dbCommand, "@Data", data);
            SQLExecuteNonQuery(db, dbCommand);
        }

        #endregion
    }
}
