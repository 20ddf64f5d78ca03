/*
 * Business layer for KL alerts. It forwards insert, update, delete and lookup calls to
 * KLAlertDataAccess, and GetKLAlert builds an objKLAlert from a data reader row. Apart from
 * GetKLAlert, each method returns whatever its data access call returns.
 * GetMailManagersFromKLFolder hands back an open IDataReader, so the caller has to dispose of it.
 */
using System;
using OBROTRA.DataAccess.KLAlert;
using OBROTRA.BusinessObjects.KLAlert;
using System.Data;


namespace OBROTRA.BusinessEntities.KLAlert
{
    public class KLAlertBusinessRules
    {
        public static void InsertKLAlert(objKLAlert oKLAlert)
        {
            KLAlertDataAccess.InsertKLAlert(oKLAlert);
        }

        public static IDataReader GetMailManagersFromKLFolder(int IDKLCase)
        {
            return KLAlertDataAccess.GetMailManagersFromKLFolder(IDKLCase);
        }


        public static int? GetIDAlertByIDKLPayment(int IDKLPayment)
        {
            return KLAlertDataAccess.GetIDAlertByIDKLPayment(IDKLPayment);
        }
        

       public static objKLAlert GetKLAlert(int IDKLPayment)
        {
            // Stays null when the reader has no row, so callers must check for null. Only the
            // first row is ever read.
            objKLAlert klAlert = null;

            using (IDataReader idr = KLAlertDataAccess.GetKLAlert(IDKLPayment))
            {
                if (idr.Read())
                {
                    klAlert = new objKLAlert();
                    klAlert.Subject = idr["Subject"].ToString();
                    klAlert.Body = idr["Body"].ToString();
                    klAlert.Hour = idr["Hour"].ToString();
                    klAlert.BeginDate = Convert.ToDateTime(idr["BeginDate"].ToString());
                    klAlert.EndDate = Convert.ToDateTime(idr["EndDate"].ToString());
                    // A database null becomes an empty string through ToString. In that case
                    // IDAlert keeps its default value instead of going through int.Parse.
                    if (!string.IsNullOrEmpty(idr["IDAlert"].ToString()))
                    {
                        klAlert.IDAlert = int.Parse(idr["IDAlert"].ToString());
                    } 
                    klAlert.IDRegister = int.Parse(idr["IDRegister"].ToString());
                    klAlert.IDWClass = int.Parse(idr["IDWCLass"].ToString());
                    klAlert.IDKLAlert = int.Parse(idr["IDKLAlert"].ToString());
                  

                }
            }

            return klAlert;
        }

        public static DataSet GetAllKLAlert(bool bActive)
        {
            return KLAlertDataAccess.GetAllKLAlert(bActive);
        }

        public static void UpdateKLAlert(objKLAlert oKLAlert)
        {
            KLAlertDataAccess.UpdateKLAlert(oKLAlert);
        }

        public static void DeteleKLAlert(int IDAlert)
        {
            KLAlertDataAccess.DeteleKLAlert(IDAlert);
        }

        
    }
}
