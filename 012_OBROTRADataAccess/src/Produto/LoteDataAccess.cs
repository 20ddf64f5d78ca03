/*
 * Reads, searches, inserts, updates and deletes lot records by calling stored procedures through
 * the Enterprise Library `Database` API. Most operations come as a pair of overloads. The short
 * overload fetches the default database from `ConnectionManager` and passes a null transaction.
 * The long overload takes a `Database` and, for writes, an optional `DbTransaction`, so several
 * calls can share one transaction. `Insert` and `Update` build their commands with the same rules:
 * optional foreign keys and dates are left off the command when they hold their "unset" value.
 * `Get`, `Delete` and `ExisteMovimento` delegate to the single-ID helpers inherited from
 * `BaseDataAccess`.
 */
using System;
using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Produto
{
    /// <summary>
    /// Holds only static members; no instance state is kept between calls, so every call builds a
    /// fresh command.
    /// </summary>
    public class LoteDataAccess : BaseDataAccess
    {
        public static IDataReader Get(int loteID)
        {
            return SPExecuteReaderWithSingleID("spLoteGet", "@loteID", loteID);
        }

        /// <summary>
        /// Runs the search against the default database from `ConnectionManager`; there is no
        /// transaction overload for searching.
        /// </summary>
        public static DataSet SearchDataSet(string descricao, string refKGest, string refInterna, int disponivel, string operadorQ, double quantidade, string operadorS, double stock, string nome
            , string prodRefKGest, string prodRefInterna, int grupoID, int familiaID, int subFamiliaID, int produtoTipoID, int distribuicao, int vasilhame)
        {
            return SearchDataSet(ConnectionManager.GetInstance().DBInstance(), descricao, refKGest, refInterna, disponivel, operadorQ, quantidade, operadorS, stock, nome
                  , prodRefKGest, prodRefInterna, grupoID, familiaID, subFamiliaID, produtoTipoID, distribuicao, vasilhame);
        }

        /// <summary>
        /// Every filter is added unconditionally, so the procedure always receives all seventeen
        /// values, including zeros and nulls; any "ignore this filter" meaning for such values is
        /// decided inside `spLoteSearch`, not here.
        /// </summary>
        public static DataSet SearchDataSet(Database db, string descricao, string refKGest, string refInterna, int disponivel, string operadorQ, double quantidade, string operadorS, double stock, string nome
            , string prodRefKGest, string prodRefInterna, int grupoID, int familiaID, int subFamiliaID, int produtoTipoID, int distribuicao, int vasilhame)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spLoteSearch");

            // Parameters are bound by name, so the order of these calls does not have to match the
            // method signature (for example, `@Quantidade` is added before `@OperadorQ`).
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
            // `ExecuteDataSet` loads the whole result into memory before returning, so large
            // unfiltered searches return every matching row at once.
            return db.ExecuteDataSet(dbCommand);
             
        }

        /// <summary>
        /// Uses the default database with a null transaction, so the insert runs and commits on its
        /// own connection.
        /// </summary>
        public static int Insert(string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade,
            int unidadeID, int ivaID, decimal precoEur, int moedaID, decimal cambioEur,
            decimal precoMoeda, bool disponivel, string refLoteFornecedor, DateTime dataCriacao, DateTime dataValidade,
            int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            return Insert(ConnectionManager.GetInstance().DBInstance(), null, descricao, produtoID, refInterna, refContabiliadade, quantidade,
            unidadeID, ivaID, precoEur, moedaID, cambioEur,
            precoMoeda, disponivel,  refLoteFornecedor,  dataCriacao,  dataValidade,
            loteConfiguracaoID, loteCategoriaID, loteCalibreID, loteOrigemID);
        }

        /// <summary>
        /// Returns the first column of the first row that `spLoteInsert` produces, unboxed to
        /// `int`; if the procedure yields no row or a value that is not a boxed `Int32`, the cast
        /// throws instead of returning.
        /// </summary>
        public static int Insert(Database db, System.Data.Common.DbTransaction trans, string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade,
            int unidadeID, int ivaID, decimal precoEur, int moedaID, decimal cambioEur,
            decimal precoMoeda, bool disponivel, string refLoteFornecedor, DateTime dataCriacao, DateTime dataValidade,
            int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spLoteInsert");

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
            // These three IDs are added only when positive. A value of 0 or below, such as
            // `loteCalibreID = 0`, leaves the parameter off the command entirely, so callers
            // cannot send an explicit 0 for them.
            if (loteCategoriaID > 0) db.AddInParameter(dbCommand, "@LoteCategoriaID", DbType.Int32, loteCategoriaID);
            if (loteCalibreID > 0) db.AddInParameter(dbCommand, "@LoteCalibreID", DbType.Int32, loteCalibreID);
            if (loteOrigemID > 0) db.AddInParameter(dbCommand, "@LoteOrigemID", DbType.Int32, loteOrigemID);
            db.AddInParameter(dbCommand, "@RefLoteFornecedor", DbType.String, refLoteFornecedor);
            db.AddInParameter(dbCommand, "@Quantidade", DbType.Double, quantidade);
            db.AddInParameter(dbCommand, "@UnidadeID", DbType.Int32, unidadeID);
            // `DateTime.MinValue`, which is also `default(DateTime)`, is the "no date" marker. For
            // example, `new DateTime()` passed as `dataCriacao` means `@DataCriacao` is not added
            // at all.
            if(dataCriacao >  DateTime.MinValue)
                db.AddInParameter(dbCommand, "@DataCriacao", DbType.DateTime, dataCriacao); 
            if (dataValidade > DateTime.MinValue) 
                db.AddInParameter(dbCommand, "@DataValidade", DbType.DateTime, dataValidade);

            // With a transaction, the command runs on that transaction's connection and commits or
            // rolls back with it. Without one, `Database` opens and closes a connection just for
            // this call.
            if (trans != null)
                return (int)db.ExecuteScalar(dbCommand, trans);
            else
                return (int)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Default-database wrapper; a null transaction means this update commits by itself.
        /// </summary>
        public static void  Update(int loteID, string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade,
            int unidadeID, int ivaID, decimal precoEur, int moedaID, decimal cambioEur, 
            decimal precoMoeda,bool disponivel, string refLoteFornecedor, DateTime dataCriacao, DateTime dataValidade,
            int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            Update(ConnectionManager.GetInstance().DBInstance(), null, loteID, descricao, produtoID, refInterna, refContabiliadade, quantidade,
             unidadeID, ivaID, precoEur, moedaID, cambioEur, 
             precoMoeda, disponivel,  refLoteFornecedor,  dataCriacao,  dataValidade,
            loteConfiguracaoID, loteCategoriaID, loteCalibreID, loteOrigemID);
        }
        public static void Update(Database db, System.Data.Common.DbTransaction trans, int loteID, string descricao, int produtoID, string refInterna, string refContabiliadade, double quantidade,
            int unidadeID, int ivaID, decimal precoEur, int moedaID, decimal cambioEur,
            decimal precoMoeda, bool disponivel, string refLoteFornecedor, DateTime dataCriacao, DateTime dataValidade,
            int loteConfiguracaoID, int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spLoteUpdate");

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
            // As in `Insert`, non-positive IDs are omitted rather than sent. What an omitted
            // parameter does to the stored row depends on how `spLoteUpdate` declares it.
            if (loteCategoriaID > 0) db.AddInParameter(dbCommand, "@LoteCategoriaID", DbType.Int32, loteCategoriaID);
            if (loteCalibreID > 0) db.AddInParameter(dbCommand, "@LoteCalibreID", DbType.Int32, loteCalibreID);
            if (loteOrigemID > 0) db.AddInParameter(dbCommand, "@LoteOrigemID", DbType.Int32, loteOrigemID);
            db.AddInParameter(dbCommand, "@RefLoteFornecedor", DbType.String, refLoteFornecedor);
            db.AddInParameter(dbCommand, "@Quantidade", DbType.Double, quantidade);
            db.AddInParameter(dbCommand, "@UnidadeID", DbType.Int32, unidadeID);
            // Dates equal to `DateTime.MinValue` are omitted, following the same marker rule as
            // `Insert`.
            if (dataCriacao > DateTime.MinValue)
                db.AddInParameter(dbCommand, "@DataCriacao", DbType.DateTime, dataCriacao);
            if (dataValidade > DateTime.MinValue)
                db.AddInParameter(dbCommand, "@DataValidade", DbType.DateTime, dataValidade);

            // The transaction, when given, makes this update part of the caller's unit of work;
            // otherwise it runs and commits alone.
            if (trans != null)
                db.ExecuteNonQuery(dbCommand, trans);
            else 
                db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Deletes on the default database with no transaction.
        /// </summary>
        public static void Delete(int loteID)
        {
            Delete(ConnectionManager.GetInstance().DBInstance(), null, loteID);
        }

        public static void Delete(Microsoft.Practices.EnterpriseLibrary.Data.Database db, System.Data.Common.DbTransaction trans, int loteID)
        {
            SPExecuteNonQueryWithSingleID( db, trans, "spLoteDelete", "@loteID", loteID);
        }

        /// <summary>
        /// Default-database wrapper around the overload below.
        /// </summary>
        public static int ExisteMovimento(int loteID)
        {
            return ExisteMovimento(ConnectionManager.GetInstance().DBInstance(), null, loteID);
        }

        /// <summary>
        /// Returns the integer that the inherited scalar helper reads from `spLoteExisteMovimento`
        /// for this lot; how that value is produced is defined by the procedure.
        /// </summary>
        public static int ExisteMovimento(Microsoft.Practices.EnterpriseLibrary.Data.Database db, System.Data.Common.DbTransaction trans, int loteID)
        {
            return SPExecuteScalarWithSingleID(db, trans, "spLoteExisteMovimento", "@loteID", loteID);
        }
    }
}
