/*
 * Holds one dossier folder's data as a plain class with no logic, mixing public fields and
 * auto-properties that callers read and write directly.
 */
using System;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Dossier
{
    public class Folder
    {
        /// <summary>
        /// Starts at -1 while every other int member starts at 0, so a Folder whose id was never
        /// assigned reads -1.
        /// </summary>
        public int IDKLFolder = -1;
        public int IDWFolderStatus
        {
            get;
            set;
        }
        public int IDUser
        {
            get;
            set;
        }
        public int IDWFolderQuality;

        public string InternalReference;
        public DateTime OpenDate;
        public string Description;
        public bool Active;
        public string Localization
        {
            get;
            set;
        }
        public string SubLocalization
        {
            get;
            set;
        }
        public string Gestor1;
        public int IDEntidadeGestor1;
        /// <summary>
        /// Decimal amounts such as this budget start at 0, and the string members start at null
        /// until they are assigned.
        /// </summary>
        public decimal BudgetPredicted
        {
            get;
            set;
        }
        public int InaptTime
        {
            get;
            set;
        }
        public decimal PlafondExpense
        {
            get;
            set;
        }
        public int IDEntityBiling
        {
            get;
            set;
        }
        public decimal Balance
        {
            get;
            set;
        }
        public int Status;
        public string Gestor2;
        public int IDEntidadeGestor2;
        public int IDKLFolderParent
        {
            get;
            set;
        }
    }
}
