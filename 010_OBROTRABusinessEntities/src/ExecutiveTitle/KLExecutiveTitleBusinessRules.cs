/*
 * Business rules for executive titles: loading a title with its episode, episode entities and
 * payment, and saving them in dependency order. It also lists and updates titles, looks up
 * entities by name, and deletes a title with its payments in one transaction. Loading and saving
 * reuse KLEpisodeBusinessRules and PaymentBusinessRules. On save, the episode id reaches the title
 * through the KLEpisode setter, and the title id is copied onto the payment before the payment is
 * saved. The remaining methods pass straight through to KLExecutiveTitleDataAccess.
 */
using OBROTRA.BusinessEntities.Entidades;
using OBROTRA.BusinessEntities.Episode;
using OBROTRA.BusinessEntities.Payment;
using OBROTRA.BusinessObjects.ExecutiveTitle;
using OBROTRA.DataAccess.Case;
using OBROTRA.DataAccess.ExecutiveTitle;
using OBROTRA.DataAccess.Payment;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace OBROTRA.BusinessEntities.ExecutiveTitle
{
	public class KLExecutiveTitleBusinessRules : BaseBusinessRules
	{
        /// <summary>
        /// Database handle taken once from the ConnectionManager singleton when the type is first
        /// initialized.
        /// </summary>
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        
        /// <summary>
        /// Loads the KLExecutiveTitle.
        /// </summary>
        /// <param name="IDKLExecutiveTitle">IDKLExecutiveTitle.</param>
        /// <returns>KLExecutiveTitle.</returns>
        public static KLExecutiveTitle LoadKLExecutiveTitle(int IDKLExecutiveTitle)
        {
            // If the reader returns no row, the caller gets a title with only IDKLExecutiveTitle
            // set, plus the empty episode and payment from the constructor.
            KLExecutiveTitle myKLExecutiveTitle = new KLExecutiveTitle();
            myKLExecutiveTitle.IDKLExecutiveTitle = IDKLExecutiveTitle;

            using (IDataReader dr = KLExecutiveTitleDataAccess.LoadKLExecutiveTitle(IDKLExecutiveTitle))
                while (dr.Read())
                {
                    myKLExecutiveTitle.Balance = GetDRDecimal(dr, "Balance");
                    myKLExecutiveTitle.CancelDate = GetDRDate(dr, "CancelDate");
                    myKLExecutiveTitle.CreateDate = GetDRDate(dr, "CreateDate");
                    myKLExecutiveTitle.CreatedByUser = GetDRInt32(dr, "CreatedByUser");
                    myKLExecutiveTitle.Date = GetDRDate(dr, "Date");
                    myKLExecutiveTitle.IDParent = GetDRInt32(dr, "IDParent");
                    myKLExecutiveTitle.IDWStatus = GetDRInt32(dr, "IDWStatus");
                    myKLExecutiveTitle.IDWExecutiveTitleType = GetDRInt32(dr, "IDWExecutiveTitleType");
                    myKLExecutiveTitle.IDKLCase = GetDRInt32(dr, "IDKLCase");
                    myKLExecutiveTitle.ModifiedByUser = GetDRInt32(dr, "ModifiedByUser");
                    myKLExecutiveTitle.ModifyDate = GetDRDate(dr, "ModifyDate");
                    myKLExecutiveTitle.Notes = GetDRString(dr, "Notes");
                    myKLExecutiveTitle.PrescriptionDate = GetDRDate(dr, "PrescriptionDate");
                    myKLExecutiveTitle.RefExecutiveTitle = GetDRString(dr, "RefExecutiveTitle");
                    myKLExecutiveTitle.Tax = GetDRDecimal(dr, "Tax"); 
                    myKLExecutiveTitle.Total = GetDRDecimal(dr, "Total");
                    myKLExecutiveTitle.Value = GetDRDecimal(dr, "Value");
                    myKLExecutiveTitle.KLCaseIntRef = GetDRString(dr, "CaseIntRef");
                    myKLExecutiveTitle.IDReplacementTitle = GetDRInt32(dr, "IDReplacementTitle");

                    myKLExecutiveTitle.ReplacementTitle = GetDRString(dr, "ReplacementTitle");
                    
                    // The episode id is set on the nested episode directly, not through the
                    // KLEpisode setter, so the title's own IDKLEpisode is not updated by these
                    // reads.
                    myKLExecutiveTitle.KLEpisode.IDKLEpisode = GetDRInt32(dr, "IDKLEpisode");
                    myKLExecutiveTitle.KLEpisode.Reason = GetDRString(dr, "Reason");
                    myKLExecutiveTitle.KLEpisode.StartDate = GetDRDate(dr, "StartDate");
                    myKLExecutiveTitle.KLEpisode.EndDate = GetDRDate(dr, "EndDate");

                    // Runs per row after the episode id is filled in. Since entities are appended,
                    // several rows would repeat them.
                    KLEpisodeBusinessRules.LoadKLEpisodeEntities(myKLExecutiveTitle.KLEpisode);

                    // Replaces the constructor's payment with the one stored for this title,
                    // passing null as the second argument.
                    myKLExecutiveTitle.Payment = PaymentBusinessRules.GetPaymentByIDKLExecutiveTitle(myKLExecutiveTitle.IDKLExecutiveTitle, null);

                }
            return myKLExecutiveTitle;
        }

        /// <summary>
        /// Saves the KLExecutiveTitle.
        /// </summary>
        /// <param name="myExecutiveTitle">KLExecutiveTitle.</param>
        /// <param name="idUser">IDUser.</param>
        /// <returns>IDKLExecutiveTitle.</returns>
        public static int SaveKLExecutiveTitle(KLExecutiveTitle myExecutiveTitle, int idUser)
        {
            // The episode is saved first. Assigning the result through the KLEpisode setter copies
            // its id into the title before the title itself is saved.
            myExecutiveTitle.KLEpisode = KLEpisodeBusinessRules.Save(myExecutiveTitle.KLEpisode, idUser);
            // The title variable is replaced by what the data layer returns, so every later step
            // reads that object's episode and ids.
            myExecutiveTitle = (KLExecutiveTitle)KLExecutiveTitleDataAccess.SaveKLExecutiveTitle((objKLExecutiveTitle)myExecutiveTitle, idUser);

            // Entity links are keyed by the saved episode id, so this call must follow the episode
            // save.
            KLEpisodeBusinessRules.AssociateEntities(myExecutiveTitle.KLEpisode, idUser);

            // Save Payment
            myExecutiveTitle.Payment.IDKLExecutiveTitle = myExecutiveTitle.IDKLExecutiveTitle;
            PaymentBusinessRules.SavePayment(myExecutiveTitle.Payment, idUser, null);

            // Returns the title id that was copied onto the payment just above, taken from the
            // object the title save returned.
            return myExecutiveTitle.Payment.IDKLExecutiveTitle;
        }
        
        /// <summary>
        /// Getting all Executive Titles.
        /// </summary>
        /// <param name="titleStatus"></param>
        /// <returns></returns>
        public static DataSet GetAllExecutiveTitle(EnumDocumentoEstadoContencioso titleStatus)
        {
            return KLExecutiveTitleDataAccess.GetAllExecutiveTitle(titleStatus);
        }

        #region ASSOCIATE ENTITY TO CASE - INCIDENTE REQUERIDO

        /// <summary>
        /// Each row matching the name and role yields an Entity whose sName is the searched text,
        /// not a value read back. Only patient lookups read SnsNumber, and no match gives an empty
        /// list.
        /// </summary>
        public static List<Entity> CheckDBEntityName(string entityName, EnumEntidadeTipoContencioso enumEntidadeTipoContencioso)
        {
            List<Entity> listReturn = new List<Entity>();
            using (IDataReader dr = KLExecutiveTitleDataAccess.CheckDBEntityName(entityName, enumEntidadeTipoContencioso))
            {
                while (dr.Read())
                {
                    Entity entity = new Entity();
                    entity.iIDEntity = GetDRInt32(dr, "IDEntity");
                    entity.sName = entityName;
                    entity.AddRole(enumEntidadeTipoContencioso);    //EnumEntidadeTipoContencioso
                    if (enumEntidadeTipoContencioso == EnumEntidadeTipoContencioso.paciente)
                    {
                        entity.attributePatient.sSNSNumber = GetDRString(dr, "SnsNumber");
                    }
                    listReturn.Add(entity);
                }
            }
            return listReturn;
        }

        public static DataSet GetAllExecutiveTitleWithoutIDKLCase()
        {
            return KLExecutiveTitleDataAccess.GetAllExecutiveTitleWithoutIDKLCase();
        }

        public static DataSet GetAllExecutiveTitleByID(string sExecutiveTitleIDs)
        {
            return KLExecutiveTitleDataAccess.GetAllExecutiveTitleByID(sExecutiveTitleIDs);
        }

        public static void KLExecutiveTitleUpdateIDKLCase(int? IDKLCase, int IDKLExecutiveTitle, int IDUser)
        {
            KLExecutiveTitleDataAccess.KLExecutiveTitleUpdateIDKLCase(IDKLCase, IDKLExecutiveTitle, IDUser); 

        }

        #endregion ASSOCIATE ENTITY TO CASE - INCIDENTE REQUERIDO

        /// <summary>
        /// Delete ExecutiveTitle by ID.
        /// </summary>
        /// <param name="idKLExecutiveTitle">ID of the Executive Title is going to be deleted.</param>
        /// <returns></returns>
        public static bool DeleteKLExecutiveTtitleByID(int idKLExecutiveTitle)
        {
            bool bDeleted = false;

            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {                
                // Payments are deleted before the title inside one transaction. Any exception
                // rolls both back, is swallowed and yields false, and EndTransaction runs in every
                // case.
                cm.BeginTransaction();

                PaymentDataAccess.DeletePaymentByIDKLExecutiveTitle(cm.DBKSIInstance(), cm.Transaction, idKLExecutiveTitle);                
                KLExecutiveTitleDataAccess.DeleteKLExecutiveTitleByID(cm.DBKSIInstance(), cm.Transaction, idKLExecutiveTitle);
                cm.CommitTransaction();
                bDeleted = true;
            }
            catch(Exception)
            {
                cm.RollBackTransaction();
            }
            finally
            {
                cm.EndTransaction();
            }
            return bDeleted;
        }

        public static void UpdateExecutiveTitleDate(int idKLExecutivetitle, string propertyToUpdate, DateTime newDate)
        {
            KLExecutiveTitleDataAccess.UpdateExecutiveTitleDate(idKLExecutivetitle, propertyToUpdate, newDate);
        }

    }
}
