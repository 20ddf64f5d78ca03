/*
 * Static rules layer for products that forwards calls to ProdutoDataAccess. Beyond passing values
 * on, its only work is unpacking a Produto into the long positional Insert overload and turning a
 * count into the ExisteContaCorrente and PodeApagar checks. The remaining methods return DataSets
 * or perform updates exactly as the data-access layer does.
 */
using System;
using OBROTRA.DataAccess.Produto;
using System.Data;

namespace OBROTRA.BusinessEntities.Produto
{
    public class ProdutoBusinessRules
    {
        public ProdutoBusinessRules()
        {
        }
        /// <summary>
        /// Unfiltered list, returned as the DataSet from the data-access layer.
        /// </summary>
        public static DataSet GetAll()
        {
            return ProdutoDataAccess.GetAll();
        }
        /// <summary>
        /// Same list narrowed by an entity type id, returned unchanged.
        /// </summary>
        public static DataSet GetAll(Int32 idTypeEntity)
        {
            return ProdutoDataAccess.GetAll(idTypeEntity);
        }
        #region Insert

        /// <summary>
        /// Spreads the product's properties, in a fixed order, into the positional overload below
        /// and returns its Int32 result.
        /// </summary>
        public static Int32 Insert(Produto registo)
        {
            return Insert(registo.RefKGest,
                registo.GrupoID,
                registo.FamiliaID,
                registo.SubFamiliaID,
                registo.NumeroProprio,
                registo.ProTipoID,
                registo.Nome,
                registo.Descricao,
                registo.Modelo,
                registo.ClassificacaoID,
                registo.RefInterna,
                registo.RefContabiliadade,
                registo.Especificacoes,
                registo.Imagem,
                registo.Observacoes,
                registo.HomePage,
                registo.Email,
                registo.MarcaID,
                registo.ReferenciaMarca,
                registo.UnidadeID,
                registo.IvaID,
                registo.GarantiaQtd,
                registo.GarantiaTipoID,
                registo.Distribuicao,
                registo.PeriodoDucacao,
                registo.PeriodoDuracaoTipoID,
                registo.DiaFacturacao,
                registo.Periodicidade,
                registo.SotckMinimo,
                registo.StockMaximo,
                registo.StockDisponivel,
                registo.StockContabilistico,
                registo.PrecoCustoMedioPTE,
                registo.PrecoCustoMedioEUR,
                registo.PrecoInicial,
                registo.StockInicial,
                registo.DataRegisto,
                registo.ProCorId,
                registo.ProTamanhoId,
                registo.RefCodigoBarras,
                registo.Vasilhame);
        }
        /// <summary>
        /// Many adjacent parameters share a type (strings, Int32s, doubles, decimals), so a swap
        /// compiles without error. Keep the order identical to Insert(Produto) and
        /// ProdutoDataAccess.Insert. Stock levels arrive as double but stockInicial as Int32, and
        /// the cost and price fields are decimal.
        /// </summary>
        public static Int32 Insert(string refKGest,
            Int32 grupoID,
            Int32 familiaID,
            Int32 subFamiliaID,
            Int32 numeroProprio,
            Int32 proTipoID,
            string nome,
            string descricao,
            string modelo,
            Int32 classificacaoID,
            string refInterna,
            string refContabiliadade,
            string especificacoes,
            string imagem,
            string observacoes,
            string homePage,
            string email,
            Int32 marcaID,
            string referenciaMarca,
            Int32 unidadeID,
            Int32 IvaID,
            Int32 garantiaQtd,
            Int32 garantiaTipoID,
            Boolean distribuicao,
            Int32 periodoDucacao,
            Int32 periodoDuracaoTipoID,
            Int32 diaFacturacao,
            Boolean periodicidade,
            double sotckMinimo,
            double stockMaximo,
            double stockDisponivel,
            double stockContabilistico,
            decimal precoCustoMedioPTE,
            decimal precoCustoMedioEUR,
            decimal precoInicial,
            Int32 stockInicial,
            DateTime dataRegisto,
            Int32 proCorId,
            Int32 proTamanhoId,
            string refCodigoBarras,
            Int32 vasilhame)
        {
            return ProdutoDataAccess.Insert(
                refKGest,
                grupoID,
                familiaID,
                subFamiliaID,
                numeroProprio,
                proTipoID,
                nome,
                descricao,
                modelo,
                classificacaoID,
                refInterna,
                refContabiliadade,
                especificacoes,
                imagem,
                observacoes,
                homePage,
                email,
                marcaID,
                referenciaMarca,
                unidadeID,
                IvaID,
                garantiaQtd,
                garantiaTipoID,
                distribuicao,
                periodoDucacao,
                periodoDuracaoTipoID,
                diaFacturacao,
                periodicidade,
                sotckMinimo,
                stockMaximo,
                stockDisponivel,
                stockContabilistico,
                precoCustoMedioPTE,
                precoCustoMedioEUR,
                precoInicial,
                stockInicial,
                dataRegisto,
                proCorId,
                proTamanhoId,
                refCodigoBarras,
                vasilhame);
        }
        /// <summary>
        /// Separate insert path that takes group, family, subfamily, product and type as names,
        /// plus a tax value and an entity-type id, and forwards them to the matching
        /// ProdutoDataAccess.Insert overload.
        /// </summary>
        public static Int32 Insert(string group, string family, string subfamily, string product, string type, decimal tax, Int32 idTypeEntity)
        {
            return ProdutoDataAccess.Insert(group, family, subfamily, product, type, tax, idTypeEntity);
        }
        #endregion

        #region Existe Conta Corrente

        /// <summary>
        /// A count above zero gives true; zero or below gives false.
        /// </summary>
        public static bool ExisteContaCorrente(int produtoID)
        {
            return ProdutoDataAccess.ExisteContaCorrente(produtoID) > 0;
        }

        #endregion

        #region Pode Apagar

        /// <summary>
        /// A product may be deleted only when ExisteContaCorrente is false; each call queries the
        /// count again.
        /// </summary>
        public static bool PodeApagar(int produtoID)
        {
            return (!ExisteContaCorrente(produtoID));
        }

        #endregion

        /// <summary>
        /// Returns the inventory DataSet for the given date unchanged.
        /// </summary>
        public static DataSet GetInventory ( DateTime dtInventario )
        {
            return ProdutoDataAccess.GetInventory(dtInventario);
        }

        /// <summary>
        /// The product list arrives as one string and is forwarded unchanged alongside the category
        /// id.
        /// </summary>
        public static void UpdateCategoryInClause(int IDProductCategory, string sProductInClause)
        {
            ProdutoDataAccess.UpdateCategoryInClause(IDProductCategory, sProductInClause);
        }

        /// <summary>
        /// Quantity and average cost arrive as decimal here, while stock values in the product
        /// Insert use double.
        /// </summary>
        public static void SetInventoryAtDate ( int produtoID,
                                                decimal dExistencias,
                                                decimal dCustoMedio,
                                                DateTime data )
        {
            ProdutoDataAccess.SetInventoryAtDate(produtoID, dExistencias, dCustoMedio, data);
        }

    }
}
