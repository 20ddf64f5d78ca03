/*
 * Loads a typed DSCache dataset from the database through stored procedures, and writes back or
 * reloads single tables of it. The constructor takes one Database from the ConnectionManager
 * instance, and every method shares it. LoadAllDataSet fills all tables in one call. UpdateDataSet
 * saves pending Cliente changes and then reloads that table. RefreshDataSet clears and refills one
 * named table. Table names that neither per-table method recognises are silently ignored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;


namespace OBROTRA.Windows.Facade
{
    public class CacheService : IDisposable
    {
        /// <summary>
        /// Set once in the constructor and used by every method; Dispose does not release it.
        /// </summary>
        private Database db;
  
        public CacheService()
        {
            this.db = ConnectionManager.GetInstance().DBInstance();
        }
      
        public DSCache LoadAllDataSet()
        {
            // The parameterless overload always asks for the rows flagged DisponivelPT.
            return this.LoadAllDataSet(true);
        }

        public DSCache LoadAllDataSet(bool bDisponivelPT)
        {
            DSCache ds = new DSCache();

            string[] aTables;
            // The table names are collected in the dataset's own table order. LoadDataSet maps the
            // procedure's result sets to these names by position, so the first result set fills
            // the first table. spCacheServiceSelect must therefore return its result sets in the
            // same order as the tables in DSCache.
            aTables = new string[ds.Tables.Count];

            int i = 0;
            System.Collections.IEnumerator enumerator = ds.Tables.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // DataTable.ToString gives the TableName, with the DisplayExpression appended only
                // if one is set.
                aTables[i] = enumerator.Current.ToString();
                i += 1;
            }

            DbCommand dbCommand = db.GetStoredProcCommand("spCacheServiceSelect");
            db.AddInParameter(dbCommand, "@DisponivelPT", DbType.Boolean, bDisponivelPT);

            db.LoadDataSet(dbCommand, ds, aTables);

            return ds;
        }

        public int UpdateDataSet(ref DSCache dsCache, string sTable)
        {
            int iRet = 0;

            // Only the Cliente table is handled. Any other name returns 0 and sends nothing to the
            // database.
            if (sTable == dsCache.Cliente.TableName)
            {
                DbCommand dbCommandInsert = db.GetStoredProcCommand("spClienteInsert_Fast");
                // Each parameter is bound to a source column with the Current row version, so the
                // adapter reads every changed row's values when the update runs.
                db.AddInParameter(dbCommandInsert, "@Nome", DbType.String, dsCache.Cliente.NomeColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandInsert, "@NC", DbType.String, dsCache.Cliente.NCColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandInsert, "@Morada", DbType.String, dsCache.Cliente.MoradaColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandInsert, "@CodigoPostal", DbType.String, dsCache.Cliente.CodigoPostalColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandInsert, "@CPLocalidade", DbType.String, dsCache.Cliente.CPLocalidadeColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandInsert, "@RefInterna", DbType.String, dsCache.Cliente.RefInternaColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandInsert, "@RefContabilidade", DbType.String, dsCache.Cliente.RefContabilidadeColumn.ColumnName, DataRowVersion.Current);

                DbCommand dbCommandUpdate = db.GetStoredProcCommand("spClienteUpdate_Fast");
                db.AddInParameter(dbCommandUpdate, "@ClienteID", DbType.Int32, dsCache.Cliente.ClienteIDColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandUpdate, "@Nome", DbType.String, dsCache.Cliente.NomeColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandUpdate, "@NC", DbType.String, dsCache.Cliente.NCColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandUpdate, "@Morada", DbType.String, dsCache.Cliente.MoradaColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandUpdate, "@CodigoPostal", DbType.String, dsCache.Cliente.CodigoPostalColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandUpdate, "@CPLocalidade", DbType.String, dsCache.Cliente.CPLocalidadeColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandUpdate, "@RefInterna", DbType.String, dsCache.Cliente.RefInternaColumn.ColumnName, DataRowVersion.Current);
                db.AddInParameter(dbCommandUpdate, "@RefContabilidade", DbType.String, dsCache.Cliente.RefContabilidadeColumn.ColumnName, DataRowVersion.Current);

                DbCommand dbCommandDelete = db.GetStoredProcCommand("spClienteDelete");
                // The delete uses the Original version because a deleted row has no Current values
                // to read.
                db.AddInParameter(dbCommandDelete, "@ClienteID", DbType.Int32, dsCache.Cliente.ClienteIDColumn.ColumnName, DataRowVersion.Original);

                // With UpdateBehavior.Continue, a row that fails does not stop the remaining rows.
                // The return value is the number of rows affected.
                iRet = db.UpdateDataSet(dsCache, sTable, dbCommandInsert, dbCommandUpdate, dbCommandDelete, UpdateBehavior.Continue);
                //Refresh DataSet
                db.LoadDataSet(CommandType.StoredProcedure, "spClienteSelect", dsCache, new string[] { sTable });
            }
            return iRet;
        }

        /// <summary>
        /// Each recognised table is cleared before it is loaded. Without the Clear, rows deleted in
        /// the database would stay in the cache and reloaded rows could be appended a second time.
        /// </summary>
        public void RefreshDataSet(ref DSCache dsCache, string sTable)
        {
            if (sTable == dsCache.Cliente.TableName)
            {
                dsCache.Cliente.Clear();
                db.LoadDataSet(CommandType.StoredProcedure, "spClienteSelect", dsCache, new string[] { sTable });
            }
            else if (sTable == dsCache.Produto.TableName)
            {
                dsCache.Produto.Clear();
                db.LoadDataSet(CommandType.StoredProcedure, "spPOSProdutoSelect", dsCache, new string[] { sTable });
            }
            else if (sTable == dsCache.LoteCategoria.TableName)
            {
                dsCache.LoteCategoria.Clear();
                db.LoadDataSet(CommandType.StoredProcedure, "spLoteCategoriaSelect", dsCache, new string[] { sTable });
            }
            else if (sTable == dsCache.LoteCalibre.TableName)
            {
                dsCache.LoteCalibre.Clear();
                db.LoadDataSet(CommandType.StoredProcedure, "spLoteCalibreSelect", dsCache, new string[] { sTable });
            }
            else if (sTable == dsCache.LoteOrigem.TableName)
            {
                dsCache.LoteOrigem.Clear();
                db.LoadDataSet(CommandType.StoredProcedure, "spLoteOrigemSelect", dsCache, new string[] { sTable });
            }
            else if (sTable == dsCache.Lote.TableName)
            {
                dsCache.Lote.Clear();
                // Lote is refilled from spLoteSelectDisponivel, which takes no DisponivelPT
                // parameter, unlike the full load.
                db.LoadDataSet(CommandType.StoredProcedure, "spLoteSelectDisponivel", dsCache, new string[] { sTable });
            }
        }

        #region disposal
        /// <summary>
        /// Standard dispose pattern. SuppressFinalize stops the finalizer from running again after
        /// an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Override this in a derived class to release resources; the base version releases
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        /// <summary>
        /// Runs only if Dispose was never called, and passes false because managed objects may
        /// already be finalized.
        /// </summary>
        ~CacheService()
        {
            Dispose(false);
        }
        #endregion

    }
}
