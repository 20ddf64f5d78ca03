/*
 * Business rules for cases that mostly pass calls straight to ProcessoDataAccess and return its
 * DataSets, IDataReaders or values unchanged. ListAllCasesByFolder is the one method that reshapes
 * data, reading a folder's cases into pairs of id and internal reference. InsertCase and
 * UpdateCase open a transaction on the KSI database instance of the ConnectionManager singleton.
 * Each ends that transaction in a finally block, rolling back first when an exception escapes.
 */
using System;
using System.Collections.Generic;
using OBROTRA.DataAccess.Processo;
using System.Data;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Processo
{
    public class ProcessoBusinessRules : BaseBusinessRules
    {
      
        

        public static DataSet GetAllCases()
        {         
            return ProcessoDataAccess.GetAllCases();            
        }

        public static KLCase LoadCaseByID(int IDKLCase)
        {
            KLCase myCase = new KLCase();
            return myCase;          
        }

        /// <summary>
        /// Returns an open reader that the caller owns and must dispose, as ListAllCasesByFolder
        /// does with its own reader.
        /// </summary>
        public static IDataReader GetCaseByID(int IDKLCase)
        {
            return ProcessoDataAccess.GetCaseByID(IDKLCase);  
        }

        public static DataSet GetAllCourts()
        {
            return ProcessoDataAccess.GetAllCourts();  
        }

        public static void InsertCase(KLCase MyCase, int IDUser, DateTime Date)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();

            // The order kept here is BeginTransaction, then CommitTransaction or
            // RollBackTransaction, then EndTransaction; EndTransaction sits in finally so it runs
            // on both the success and failure paths.
            try
            {
                cm.BeginTransaction(cm.DBKSIInstance());

              
                cm.CommitTransaction();
            }
            catch (Exception exc)
            {
                cm.RollBackTransaction();
                // A bare throw rethrows the original exception with its stack trace after the
                // rollback, so callers still see the failure.
                throw;
            }
            finally
            {
                cm.EndTransaction();
            }
        }

        public static DataSet GetAllCasesWithoutFolder()
        {
            return ProcessoDataAccess.GetAllCasesWithoutFolder();
        }

        /// <summary>
        /// The range string is forwarded exactly as received, with no checking done in this layer.
        /// </summary>
        public static void UpdateFolderCaseByRange(string sInclauseRange, int IDKLCase)
        {
            ProcessoDataAccess.UpdateFolderCaseByRange(sInclauseRange, IDKLCase);  
        }

        public static void ResetFolderCase(int IDKLCase)
        {
            ProcessoDataAccess.ResetFolderCase(IDKLCase);  
        }

        public static IDataReader HKLGetAllCasesByFolder(int IDKLFolder)
        {
            return ProcessoDataAccess.HKLGetAllCasesByFolder(IDKLFolder);              
        }

        /// <summary>
        /// Reads every row of the folder's cases into a list of IDKLCase and ReferenciaInterna
        /// pairs using the inherited GetDRInt32 and GetDRString helpers. A folder with no cases
        /// gives an empty list, never null, and the using block closes the reader even if a read
        /// throws.
        /// </summary>
        public static List<KeyValuePair<int, string>> ListAllCasesByFolder(int idKLFolder)
        {
            List<KeyValuePair<int, string>> lstProcess = new List<KeyValuePair<int,string>>();

            using (IDataReader dr = ProcessoDataAccess.HKLGetAllCasesByFolder(idKLFolder))
            {
                while (dr.Read())
                {
                    lstProcess.Add(new KeyValuePair<int, string>(GetDRInt32(dr, "IDKLCase"), GetDRString(dr, "ReferenciaInterna")));
                }
            }

            return lstProcess;
        }

        public static DataSet GetAllCasesByFolderDS(int IDKLFolder)
        {
            return ProcessoDataAccess.GetAllCasesByFolderDS(IDKLFolder);  
        }

        /// <summary>
        /// Same folder filter as GetAllCasesByFolderDS, but served by the separate HKL data-access
        /// query.
        /// </summary>
        public static DataSet HKLGetAllCasesByFolderDS(int IDKLFolder)
        {
            return ProcessoDataAccess.HKLGetAllCasesByFolderDS(IDKLFolder);
        }

        public static void UpdateCase(KLCase MyCase, int IDUser, DateTime Date)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();

            try
            {
                cm.BeginTransaction(cm.DBKSIInstance());

           
            }
            catch (Exception exc)
            {
                cm.RollBackTransaction();              
                throw;
            }
            finally
            {                
                cm.EndTransaction();                
            }  
        }

        public static DataSet GetAllKL_Processo(int iIDKLFolder, int clienteID)
        {
            return ProcessoDataAccess.GetAllKL_Processo(iIDKLFolder, clienteID);
        }

        public static string GetKL_ProcessoIntRef(int iIDKLCase)
        {
            return ProcessoDataAccess.GetKL_ProcessoIntRefByID(iIDKLCase);
        }

    }
}
