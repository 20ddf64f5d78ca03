/*
 * Wraps one fee agreement record in a Props object and sends loading, saving, deleting and checks
 * to the static KLAgreementBusinessRules methods. Load sets the ID on Props first, because the
 * rules class reads that ID to fetch the row and then fills the same Props in place. AddFolder and
 * RemoveFolder change only the in-memory folder list and report whether it changed.
 * LoadAssociatedFolders fills that list through AddFolder.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using OBROTRA.BusinessObjects.Agreement;
using OBROTRA.DataAccess.Agreement;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Agreement
{
    public class KLAgreement
    {
        //Props
        public objKLAgreement Props { get; set; }

        #region Constructors

        public KLAgreement()
        {
            this.Props = new objKLAgreement();
        }

        public KLAgreement(int IDKLAgreement)
            : this()
        {
            this.Load(IDKLAgreement);
        }

        /// <summary>
        /// Returns this, so a caller can chain calls such as new KLAgreement().Load(5).Save(user).
        /// Props fields that no matching row fills keep whatever values they already had.
        /// </summary>
        public KLAgreement Load(int IDKLAgreement)
        {
            this.Props.IDKLAgreement = IDKLAgreement;
            KLAgreementBusinessRules.LoadByID(this);

            return this;
        }


        #endregion

       
        

        /// <summary>
        /// Passes the current Props values to the rules class, with InvoiceFrequency cast to its
        /// int code. The data access call decides what the returned int means.
        /// </summary>
        public int CanCreateAgreement()
        {
            return KLAgreementBusinessRules.CanCreateAgreement(Props.IDKLAgreement,
                    Props.IDEntityCustomer, Props.IDStatus, (int)Props.InvoiceFrequency, Props.IDKLLawArea, Props.IDKLAgreementType);
        }

        public bool Save(int IDUser)
        {
            return KLAgreementBusinessRules.Save(this, IDUser);
        }

        /// <summary>
        /// Skips duplicates: adding folder 12 twice leaves one entry, and the second call returns
        /// false.
        /// </summary>
        public bool AddFolder(int IDKLFolder)
        {
            if (!Props.AssociatedFolders.Contains(IDKLFolder))
            {
                Props.AssociatedFolders.Add(IDKLFolder);
                return true;
            }

            return false;
        }

        public bool RemoveFolder(int IDKLFolder)
        {
            if (Props.AssociatedFolders.Contains(IDKLFolder))
            {
                Props.AssociatedFolders.Remove(IDKLFolder);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The folder IDs also go into Props collections as a side effect, so calling this after
        /// AddFolder does not duplicate entries.
        /// </summary>
        public Hashtable LoadAssociatedFolders()
        {
            return KLAgreementBusinessRules.LoadKLAgreementFolders(this);
        }

        /// <summary>
        /// Delete this instance of KLAgreement and all the associated KLFolderAgreement rows of database. If it has Issues it can't be deleted and returns false.
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            return KLAgreementBusinessRules.Delete(Props.IDKLAgreement);
        }
    }
}
