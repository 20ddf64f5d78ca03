/*
 * Holds one mail record as plain properties with no behavior of its own. Most references come as a
 * numeric ID next to a text field for display, such as IDMailType with MailType and IDKLFolder
 * with FolderReference. Audit fields, lawfirm data and postal registration data sit alongside
 * them, and IDEntityReceiver's text counterpart, EntityReceiver, is declared further down.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using OBROTRA.Util;

using OBROTRA.Util.Enums;

using OBROTRA.BusinessObjects.File;

namespace OBROTRA.BusinessObjects.Mail
{
    public class objMail
    {
        #region "Properties"

        public int IDMail { get; set; }

        /// <summary>
        /// Nullable, so a mail with no date stays null rather than DateTime.MinValue; CreateDate,
        /// ModifyDate and PostalRegisterDate behave the same.
        /// </summary>
        public DateTime? Date { get; set; }

        public int IDMailReceivedBy { get; set; }
        public string MailReceivedBy { get; set; }

        public int IDMailType { get; set; }
        public string MailType { get; set; }

        public int IDEntitySender { get; set; }
        public string Sender { get; set; }

        public int IDKLFolder { get; set; }
        public string FolderReference { get; set; }

        public int IDKLCase { get; set; }
        public string CaseReference { get; set; }

        public string InternalReference { get; set; }

        public int IDEntityReceiver { get; set; }

        public string Notes { get; set; }

        public int CreatedByUser { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }

        public string IDLawfirmRecord { get; set; }

        /// <summary>
        /// Untyped Hashtable, so keys and values come back as object and need casts; LawfirmFields
        /// below holds string pairs in a typed Dictionary.
        /// </summary>
        public Hashtable LawfirmValues { get; set; }
        /// <summary>
        /// Mail deadline
        /// </summary>
        public int IDDeadline { get; set; }

        /// <summary>
        /// Attached files
        /// </summary>
        public List<objFile> Files { get; set; }

        /// <summary>
        /// Lawfirm Attachments
        /// </summary>
        public List<string> LawfirmAttachmentNames { get; set; }
        public DateTime? PostalRegisterDate { get; set; }
        public string PostalRegisterNumber { get; set; }
        public bool Send { get; set; }
        public bool Treated { get; set; }
        /// <summary>
        /// IDEntityReceiver name
        /// </summary>
        public string EntityReceiver { get; set; }

        public Dictionary<string, string> LawfirmFields { get; set; }
        #endregion
    }
}
