/*
 * Represents an application user for the business layer, with login, contact, profile and
 * licensing flags. LINQ to SQL maps the class to the "User" table, but only iIDUser and iIDEntity
 * carry Column attributes. As a result, only those two take part in that mapping. The constructor
 * creates empty lists and sets defaults, and CreateDate and ModifyDate stay at DateTime.MinValue.
 */
using System.Collections.Generic;

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System;

namespace OBROTRA.BusinessObjects.User
{
    /// <summary>
    /// Classe que representa um Utilizador no Business
    /// </summary>
    [Table(Name = "User")]
    public class objUser
    {
        #region Atributos
        /// <summary>
        /// IsDbGenerated tells LINQ to SQL that the database assigns this key on insert. The
        /// nullable type lets an unsaved user carry null here.
        /// </summary>
        [Column(Name = "IDUser", IsPrimaryKey = true, IsDbGenerated = true)]
        public Int32? iIDUser { get; set; }

        public Int32? iIDLanguage { get; set; }

        /// <summary>
        /// This column has no IsPrimaryKey flag, so it maps as an ordinary column.
        /// </summary>
        [Column(Name="IDEntity")]
        public Int32? iIDEntity { get; set; }

        public String sName { get; set; }

        public String sLoginApp { get; set; }

        public String sLoginDomain { get; set; }

        public String sDomain { get; set; }

        public String sContact { get; set; }

        public String sEmail { get; set; }

        public String sNotes { get; set; }

        public String sPassword { get; set; }

        public String PasswordLawfirm { get; set; }

        public string sQuestion { get; set; }

        public string sAnswer { get; set; }

        public bool bSetup { get; set; }

        public bool IsActive { get; set; }

        public bool IsWebUserOnly { get; set; }


        /// <summary>
        /// This list is created empty in the constructor, so it is never null on a new instance.
        /// </summary>
        public List<int> lstAssociatedEntities { get; set; }

        public Int32 IDProfile { get; set; }

        public bool AllowTaskLessNumDays { get; set; }

        public int AllowTaskLessNumDaysValue { get; set; }

        public bool SaveAllFilesKL { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime ModifyDate { get; set; }

        public String CheckUser { get; set; }

        public DateTime LastSession { get; set; }

        public Boolean SAASUser { get; set; }

        public Boolean SAASManager { get; set; }

        public Boolean HasPassword { get; set; }

        public Boolean AllowCollectData { get; set; }
        public Boolean Secondary { get; set; }
        public Boolean Offer { get; set; }
        public List<UserProfile> UserProfile { get; set; }
        #endregion

        #region Construtor
        public objUser()
        {
            lstAssociatedEntities = new List<int>();
            UserProfile = new List<UserProfile>();
            bSetup = false;
            // DateTime.Now gives local time at construction, not the time of any real session.
            LastSession = System.DateTime.Now;
            IsActive = true;
            AllowTaskLessNumDays = false;
            // This value is set to -1 while AllowTaskLessNumDays is false. Nothing here keeps the
            // two properties in step later.
            AllowTaskLessNumDaysValue = -1;
            HasPassword = false;
            SAASUser = false;
            SAASManager = false;
            SaveAllFilesKL = false;
            IsWebUserOnly = false;
        }
        #endregion
    }
}
