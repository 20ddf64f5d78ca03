/*
 * Static rules layer for lots that maps between Lote objects and LoteDataAccess calls. Get loads a
 * row into a Lote through an IDataReader, copying each non-NULL column onto the matching property.
 * Insert and Update each have an object overload that spreads a Lote's properties into a long
 * positional overload, which forwards the same values to LoteDataAccess. SearchDataSet and Delete
 * forward their arguments unchanged. ExisteMovimento and PodeApagar turn a movement count into a
 * yes/no check on whether a lot may be deleted.
 */
using System;
using System.Data;
using OBROTRA.DataAccess.Produto;

/*****************************************************
* Código gerado automaticamente - Data: 28/04/2013
* Classe: LoteBusinessRules
* Classe que permite consultar, inserir, actualizar 
* ou apagar LoteBusinessRules
******************************************************/
namespace OBROTRA.BusinessEntities.Produto
{
    public class LoteBusinessRules
    {
        #region Construtor

        /// <summary>
        /// Empty constructor; every member is static, so no instance is needed to use the class.
        /// </summary>
        public LoteBusinessRules()
        {

        }

        #endregion

        #region Get

        /// <summary>
        /// Wraps the ID in a new Lote so loading starts from the constructor's defaults; for
        /// example, Get(5) with no matching row returns a Lote whose LoteID is 5 and whose other
        /// fields are all at their defaults.
        /// </summary>
        public static Lote Get(int loteID)
        {
            return Get(new Lote { LoteID = loteID});
        }

        /// <summary>
        /// Fills and returns the same object passed in, not a copy; only LoteID is read from it
        /// before loading. A NULL column leaves the existing property value in place. The typed
        /// getters (GetInt32, GetDecimal, GetDouble, GetDateTime, GetBoolean) throw if a column's
        /// stored type does not match, and a missing column makes GetOrdinal throw.
        /// </summary>
        public static Lote Get(Lote registo)
        {
            using (IDataReader dr = LoteDataAccess.Get(registo.LoteID))
            {
                // With several rows, each row overwrites only its non-NULL columns, so the result
                // can mix values from different rows; with no rows the object is returned as it
                // came in.
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("Numero")))
                    {
                        registo.Numero = dr.GetInt32(dr.GetOrdinal("Numero"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                    {
                        registo.Descricao = dr.GetString(dr.GetOrdinal("Descricao"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("Disponivel")))
                    {
                        registo.Disponivel = dr.GetBoolean(dr.GetOrdinal("Disponivel"));
                    }
                    
                    // Loaded here although Insert and Update never send RefKGest.
                    if (!dr.IsDBNull(dr.GetOrdinal("RefKGest")))
                    {
                        registo.RefKGest = dr.GetString(dr.GetOrdinal("RefKGest"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("RefInterna")))
                    {
                        registo.RefInterna = dr.GetString(dr.GetOrdinal("RefInterna"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("RefContabilidade")))
                    {
                        registo.RefContabilidade = dr.GetString(dr.GetOrdinal("RefContabilidade"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("ProdutoID")))
                    {
                        registo.ProdutoID = dr.GetInt32(dr.GetOrdinal("ProdutoID"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("PrecoEur")))
                    {
                        registo.PrecoEur = dr.GetDecimal(dr.GetOrdinal("PrecoEur"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("MoedaID")))
                    {
                        registo.MoedaID = dr.GetInt32(dr.GetOrdinal("MoedaID"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("CambioEur")))
                    {
                        registo.CambioEur = dr.GetDecimal(dr.GetOrdinal("CambioEur"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("PrecoMoeda")))
                    {
                        registo.PrecoMoeda = dr.GetDecimal(dr.GetOrdinal("PrecoMoeda"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IvaID")))
                    {
                        registo.IvaID = dr.GetInt32(dr.GetOrdinal("IvaID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("LoteConfiguracaoID")))
                    {
                        registo.LoteConfiguracaoID = dr.GetInt32(dr.GetOrdinal("LoteConfiguracaoID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("LoteCategoriaID")))
                    {
                        registo.LoteCategoriaID = dr.GetInt32(dr.GetOrdinal("LoteCategoriaID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("LoteCalibreID")))
                    {
                        registo.LoteCalibreID = dr.GetInt32(dr.GetOrdinal("LoteCalibreID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("LoteCalibreID")))
                    {
                        registo.LoteCalibreID = dr.GetInt32(dr.GetOrdinal("LoteCalibreID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("LoteOrigemID")))
                    {
                        registo.LoteOrigemID = dr.GetInt32(dr.GetOrdinal("LoteOrigemID"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("RefLoteFornecedor")))
                    {
                        registo.RefLoteFornecedor = dr.GetString(dr.GetOrdinal("RefLoteFornecedor"));
                    }
                   
                    // Quantidade and Stock are read as double to match the double fields in Lote,
                    // while the prices above are read as decimal.
                    if (!dr.IsDBNull(dr.GetOrdinal("Quantidade")))
                    {
                        registo.Quantidade = dr.GetDouble(dr.GetOrdinal("Quantidade"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("UnidadeID")))
                    {
                        registo.UnidadeID = dr.GetInt32(dr.GetOrdinal("UnidadeID"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("Stock")))
                    {
                        registo.Stock = dr.GetDouble(dr.GetOrdinal("Stock"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("DataCriacao")))
                    {
                        registo.DataCriacao = dr.GetDateTime(dr.GetOrdinal("DataCriacao"));
                    }
                    
                    if (!dr.IsDBNull(dr.GetOrdinal("DataValidade")))
                    {
                        registo.DataValidade = dr.GetDateTime(dr.GetOrdinal("DataValidade"));
                    }                 
                    
                }
            }

            return registo;
        }


        #endregion

        #region Métodos

        /// <summary>
        /// Forwards every filter unchanged, with no defaults or checks applied here. operadorQ
        /// travels with quantidade and operadorS with stock. disponivel, distribuicao and vasilhame
        /// arrive as int rather than bool.
        /// </summary>
        public static DataSet SearchDataSet(string descricao,
            string refKGest,
            string refInterna,
            int disponivel,
            string operadorQ,
            double quantidade,
            string operadorS,
            double stock,
            string nome,
            string prodRefKGest,
            string prodRefInterna,
            int grupoID,
            int familiaID,
            int subFamiliaID,
            int produtoTipoID,
            int distribuicao,
            int vasilhame)
            {
            return LoteDataAccess.SearchDataSet(descricao,
            refKGest,
            refInterna,
            disponivel,
            operadorQ,
            quantidade,
            operadorS,
            stock,
            nome,
            prodRefKGest,
            prodRefInterna,
            grupoID,
            familiaID,
            subFamiliaID,
            produtoTipoID,
            distribuicao,
            vasilhame);
        }

        #endregion

        #region Insert

        /// <summary>
        /// Spreads the lot's properties into the positional overload. LoteID, Numero, RefKGest and
        /// Stock are not passed, so their values in registo are ignored on insert. Returns whatever
        /// Int32 LoteDataAccess.Insert returns.
        /// </summary>
        public static Int32 Insert(Lote registo)
        {
            return Insert(registo.Descricao,
                registo.ProdutoID,
                registo.RefInterna,
                registo.RefContabilidade,
                registo.Quantidade,
                registo.UnidadeID,
                registo.IvaID,
                registo.PrecoEur,
                registo.MoedaID,
                registo.CambioEur,
                registo.PrecoMoeda,
                registo.Disponivel,
                registo.RefLoteFornecedor,
                registo.DataCriacao,
                registo.DataValidade,
                registo.LoteConfiguracaoID,
                registo.LoteCategoriaID,
                registo.LoteCalibreID,
                registo.LoteOrigemID);
        }

        /// <summary>
        /// Many neighbouring parameters share a type (strings, ints, decimals), so a reordered
        /// argument still compiles. Keep this list, the Lote overload and LoteDataAccess.Insert in
        /// the same order.
        /// </summary>
        public static Int32 Insert(string descricao,
            int produtoID,
            string refInterna,
            string refContabilidade,
            double quantidade,
            int unidadeID,
            int ivaID,
            decimal precoEur,
            int moedaID,
            decimal cambioEur,
            decimal precoMoeda,
            Boolean disponivel,
            string refLoteFornecedor,
            DateTime dataCriacao,
            DateTime dataValidade,
            int loteConfiguracaoID,
            int loteCategoriaID,
            int loteCalibreID,
            int loteOrigemID)
        {
            return LoteDataAccess.Insert(descricao,
                produtoID,
                refInterna,
                refContabilidade,
                quantidade,
                unidadeID,
                ivaID,
                precoEur,
                moedaID,
                cambioEur,
                precoMoeda,
                disponivel,
                refLoteFornecedor,
                dataCriacao,
                dataValidade,
                loteConfiguracaoID,
                loteCategoriaID,
                loteCalibreID,
                loteOrigemID);
        }

        #endregion

        #region Update

        /// <summary>
        /// Same mapping as Insert(Lote), with LoteID added first to pick the row; Numero, RefKGest
        /// and Stock are not sent.
        /// </summary>
        public static void Update(Lote registo)
        {
            Update(registo.LoteID,
                registo.Descricao,
                registo.ProdutoID,
                registo.RefInterna,
                registo.RefContabilidade,
                registo.Quantidade,
                registo.UnidadeID,
                registo.IvaID,
                registo.PrecoEur,
                registo.MoedaID,
                registo.CambioEur,
                registo.PrecoMoeda,
                registo.Disponivel,
                registo.RefLoteFornecedor,
                registo.DataCriacao,
                registo.DataValidade,
                registo.LoteConfiguracaoID,
                registo.LoteCategoriaID,
                registo.LoteCalibreID,
                registo.LoteOrigemID);
        }

        /// <summary>
        /// Parameter order matches the positional Insert with loteID in front; keep the Update,
        /// Insert and data-access lists aligned.
        /// </summary>
        public static void Update(int loteID,
            string descricao,
            int produtoID,
            string refInterna,
            string refContabilidade,
            double quantidade,
            int unidadeID,
            int ivaID,
            decimal precoEur,
            int moedaID,
            decimal cambioEur,
            decimal precoMoeda,
            Boolean disponivel,
            string refLoteFornecedor,
            DateTime dataCriacao,
            DateTime dataValidade,
            int loteConfiguracaoID,
            int loteCategoriaID,
            int loteCalibreID,
            int loteOrigemID)
        {
            LoteDataAccess.Update(loteID,
                descricao,
                produtoID,
                refInterna,
                refContabilidade,
                quantidade,
                unidadeID,
                ivaID,
                precoEur,
                moedaID,
                cambioEur,
                precoMoeda,
                disponivel,
                refLoteFornecedor,
                dataCriacao,
                dataValidade,
                loteConfiguracaoID,
                loteCategoriaID,
                loteCalibreID,
                loteOrigemID);
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes straight through LoteDataAccess; Delete itself does not consult PodeApagar or
        /// ExisteMovimento.
        /// </summary>
        public static void Delete(int loteID)
        {
            LoteDataAccess.Delete(loteID);
        }

        #endregion

        #region Existe Movimento

        /// <summary>
        /// True when LoteDataAccess.ExisteMovimento returns a count above zero: 0 gives false and 3
        /// gives true, while a negative value would also give false.
        /// </summary>
        public static bool ExisteMovimento(int loteID)
        {
            return LoteDataAccess.ExisteMovimento(loteID) > 0;
        }

        #endregion

        #region Pode Apagar

        /// <summary>
        /// Negation of ExisteMovimento, so a lot with no movements may be deleted. Each call
        /// queries again, so the answer can change between this check and a later Delete.
        /// </summary>
        public static bool PodeApagar(int loteID)
        {
            return !ExisteMovimento(loteID);
        }

        #endregion
    }
}
