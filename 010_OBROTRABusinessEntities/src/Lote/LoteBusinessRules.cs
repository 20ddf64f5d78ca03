/*
 * Loads, searches, saves and deletes lots by forwarding to LoteDataAccess. The only real logic is
 * in Get, which copies one reader row onto a Lote and skips null columns, and in the delete guard.
 * The Lote overloads of Insert and Update unpack the object into the long parameter lists of the
 * data layer, in the same order. PodeApagar is built on ExisteMovimento, but Delete does not call
 * either one, so any check before a delete happens outside this class.
 */
using System;
using System.Data;
using OBROTRA.DataAccess.Lote;
using OBROTRA.BusinessEntities.Lote;

namespace OBROTRA.BusinessEntities.Lote
{
    public class LoteBusinessRules
    {
        public LoteBusinessRules() { }

        /// <summary>
        /// Builds a fresh Lote so that every column left unread keeps its constructor default. If
        /// no row matches, the result is a default Lote whose only set field is the requested
        /// LoteID.
        /// </summary>
        public static Lote Get(int loteID)
        {
            return Get(new Lote() { LoteID = loteID });
        }

        /// <summary>
        /// Fills the given instance in place and returns that same reference. Only LoteID is read
        /// from the object to build the query, and LoteID itself is never reassigned from the
        /// reader. Any value the caller set beforehand survives wherever the matching column is
        /// null.
        /// </summary>
        public static Lote Get(Lote registo)
        {
            // The using block disposes the reader when the loop ends or when any getter throws.
            using (IDataReader reader =
                LoteDataAccess.Get(registo.LoteID))
            {
                // Every returned row is applied in turn, so with several rows the last one's
                // non-null values win. A null in a later row keeps the earlier row's value, for
                // example Descricao "A" then null leaves "A".
                while (reader.Read())
                {
                    // Typed getters cannot return a database null, so each column is checked with
                    // IsDBNull first. When it is null, the assignment is skipped and the current
                    // value stays.
                    if (!reader.IsDBNull(reader.GetOrdinal("Numero")))
                    {
                        registo.Numero = reader.GetInt32(reader.GetOrdinal("Numero"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Descricao")))
                    {
                        registo.Descricao = reader.GetString(reader.GetOrdinal("Descricao"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Disponivel")))
                    {
                        registo.Disponivel = reader.GetBoolean(reader.GetOrdinal("Disponivel"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("RefKGest")))
                    {
                        registo.RefKGest = reader.GetString(reader.GetOrdinal("RefKGest"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("RefInterna")))
                    {
                        registo.RefInterna = reader.GetString(reader.GetOrdinal("RefInterna"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("RefContabilidade")))
                    {
                        registo.RefContabilidade = reader.GetString(reader.GetOrdinal("RefContabilidade"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("ProdutoID")))
                    {
                        registo.ProdutoID = reader.GetInt32(reader.GetOrdinal("ProdutoID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("PrecoEur")))
                    {
                        registo.PrecoEur = reader.GetDecimal(reader.GetOrdinal("PrecoEur"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("MoedaID")))
                    {
                        registo.MoedaID = reader.GetInt32(reader.GetOrdinal("MoedaID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("CambioEur")))
                    {
                        registo.CambioEur = reader.GetDecimal(reader.GetOrdinal("CambioEur"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("PrecoMoeda")))
                    {
                        registo.PrecoMoeda = reader.GetDecimal(reader.GetOrdinal("PrecoMoeda"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("IvaID")))
                    {
                        registo.IvaID = reader.GetInt32(reader.GetOrdinal("IvaID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("LoteConfiguracaoID")))
                    {
                        registo.LoteConfiguracaoID = reader.GetInt32(reader.GetOrdinal("LoteConfiguracaoID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("LoteCategoriaID")))
                    {
                        registo.LoteCategoriaID = reader.GetInt32(reader.GetOrdinal("LoteCategoriaID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("LoteCalibreID")))
                    {
                        registo.LoteCalibreID = reader.GetInt32(reader.GetOrdinal("LoteCalibreID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("LoteCalibreID")))
                    {
                        registo.LoteCalibreID = reader.GetInt32(reader.GetOrdinal("LoteCalibreID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("LoteOrigemID")))
                    {
                        registo.LoteOrigemID = reader.GetInt32(reader.GetOrdinal("LoteOrigemID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("RefLoteFornecedor")))
                    {
                        registo.RefLoteFornecedor = reader.GetString(reader.GetOrdinal("RefLoteFornecedor"));
                    }

                    // Quantidade and Stock are read with GetDouble to match their double
                    // properties, while the three price and rate columns use GetDecimal. The
                    // getter used must match the column's type in the result.
                    if (!reader.IsDBNull(reader.GetOrdinal("Quantidade")))
                    {
                        registo.Quantidade = reader.GetDouble(reader.GetOrdinal("Quantidade"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("UnidadeID")))
                    {
                        registo.UnidadeID = reader.GetInt32(reader.GetOrdinal("UnidadeID"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Stock")))
                    {
                        registo.Stock = reader.GetDouble(reader.GetOrdinal("Stock"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("DataCriacao")))
                    {
                        registo.DataCriacao = reader.GetDateTime(reader.GetOrdinal("DataCriacao"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("DataValidade")))
                    {
                        registo.DataValidade = reader.GetDateTime(reader.GetOrdinal("DataValidade"));
                    }
                }
            }

            // Returns the object whether or not a row was read. There is no not-found signal: a
            // missing row and a row whose columns are all null give the same result.
            return registo;
        }//Get

        /// <summary>
        /// Forwards every filter unchanged and in the same order to the data layer. Disponivel is
        /// an int here rather than a bool, and each of the operator strings travels next to the
        /// quantity or stock value it is passed with.
        /// </summary>
        public static DataSet SearchDataSet(string descricao, string refKGest, string refInterna, int disponivel,
            string operadorQ, double quantidade, string operadorS, double stock,
            string nome, string prodRefKGest, string prodRefInterna,
            int grupoID, int familiaID, int subFamiliaID, int produtoTipoID,
            int distribuicao, int vasilhame)
        {
            return LoteDataAccess.SearchDataSet(
                descricao, refKGest, refInterna, disponivel,
                 operadorQ, quantidade, operadorS, stock,
                 nome, prodRefKGest, prodRefInterna,
                 grupoID, familiaID, subFamiliaID, produtoTipoID,
                 distribuicao, vasilhame);
        }

        /// <summary>
        /// Unpacks the lot for the parameter-list overload. LoteID, Numero, RefKGest and Stock are
        /// not passed.
        /// </summary>
        public static int Insert(Lote registo)
        {
            return Insert(registo.Descricao, registo.ProdutoID,
                registo.RefInterna, registo.RefContabilidade,
                registo.Quantidade, registo.UnidadeID, registo.IvaID,
                registo.PrecoEur, registo.MoedaID, registo.CambioEur, registo.PrecoMoeda,
                registo.Disponivel, registo.RefLoteFornecedor,
                registo.DataCriacao, registo.DataValidade, registo.LoteConfiguracaoID,
                registo.LoteCategoriaID, registo.LoteCalibreID, registo.LoteOrigemID);
        }

        /// <summary>
        /// Returns whatever int LoteDataAccess.Insert returns, without changing it. Nothing here
        /// validates the arguments, so default values such as -1 IDs, empty strings or
        /// DateTime.MinValue dates are sent as they are.
        /// </summary>
        public static int Insert(string descricao, int produtoID,
            string refInterna, string refContabilidade, double quantidade, int unidadeID, int ivaID,
            decimal precoEur, int moedaID, decimal cambioEur, decimal precoMoeda, 
            bool disponivel, string refLoteFornecedor,
            DateTime dataCriacao, DateTime dataValidade, int loteConfiguracaoID,
            int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            return LoteDataAccess.Insert(descricao, produtoID,
                refInterna, refContabilidade, quantidade, unidadeID, ivaID,
                precoEur, moedaID, cambioEur, precoMoeda,
                disponivel, refLoteFornecedor,
                dataCriacao, dataValidade, loteConfiguracaoID,
                loteCategoriaID, loteCalibreID, loteOrigemID);
        }

        /// <summary>
        /// Uses registo.LoteID to pick the record to update. As with Insert, Numero, RefKGest and
        /// Stock are not sent, so this call does not change those columns.
        /// </summary>
        public static void Update(Lote registo)
        {
            Update(registo.LoteID, registo.Descricao, registo.ProdutoID,
                registo.RefInterna, registo.RefContabilidade, registo.Quantidade,
                registo.UnidadeID, registo.IvaID,
                registo.PrecoEur, registo.MoedaID, registo.CambioEur, registo.PrecoMoeda,
                registo.Disponivel, registo.RefLoteFornecedor,
                registo.DataCriacao, registo.DataValidade, registo.LoteConfiguracaoID,
                registo.LoteCategoriaID, registo.LoteCalibreID, registo.LoteOrigemID);
        }

        /// <summary>
        /// Forwards every argument unchanged, in the same order, to LoteDataAccess.Update.
        /// </summary>
        public static void Update(int loteID, string descricao, int produtoID,
            string refInterna, string refContabilidade,
            double quantidade, int unidadeID, int ivaID,
            decimal precoEur, int moedaID, decimal cambioEur, decimal precoMoeda,
            bool disponivel, string refLoteFornecedor,
            DateTime dataCriacao, DateTime dataValidade, int loteConfiguracaoID,
            int loteCategoriaID, int loteCalibreID, int loteOrigemID)
        {
            LoteDataAccess.Update(loteID, descricao, produtoID,
                refInterna, refContabilidade,
                quantidade, unidadeID, ivaID,
                precoEur, moedaID, cambioEur, precoMoeda,
                disponivel, refLoteFornecedor,
                dataCriacao, dataValidade, loteConfiguracaoID,
                loteCategoriaID, loteCalibreID, loteOrigemID);
        }

        /// <summary>
        /// Deletes without consulting PodeApagar or ExisteMovimento. A caller that must keep lots
        /// that have movements has to call PodeApagar before this.
        /// </summary>
        public static void Delete(int loteID)
        {
            LoteDataAccess.Delete(loteID);
        }

        public static bool ExisteMovimento(int loteID)
        {
            // The data layer returns a number, and only a value above zero counts as a movement.
            // For example, 3 gives true, while 0 or any negative value gives false.
            return (LoteDataAccess.ExisteMovimento(loteID) > 0);
        }

        public static bool PodeApagar(int loteID)
        {
            // True exactly when ExisteMovimento is false. Each call makes its own data-layer
            // query, so the answer can go stale before a later Delete.
            return !(ExisteMovimento(loteID));
        }
    }
}
