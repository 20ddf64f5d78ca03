/*
 * Holds one e-mail with its addresses, dates, attachment bytes, reply data and the ids it is
 * linked to. The constructor only turns canChangeMail on. All other fields start at their type
 * defaults.
 */
namespace OBROTRA.BusinessObjects.Email
{
    using System;

    public class ObjEmail
    {
        public int IDEmail { get; set; }
        public int IDFile { get; set; }
        public int IDPriority { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Date and Hour are separate, with Hour kept as a string, so joining them into one moment
        /// requires parsing Hour.
        /// </summary>
        public DateTime Date { get; set; }
        public string Hour { get; set; }    
        public string From { get; set; }
        /// <summary>
        /// For, CC and BCC are single strings, so several addresses must share one string in a
        /// format that callers agree on.
        /// </summary>
        public string For { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string ConversationIndex { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ReceveidDate { get; set; }
        /// <summary>
        /// File stays null until it is set. Code that reads its length must check for null first.
        /// </summary>
        public byte[] File { get; set; }
        public string EmailGUID { get; set; }
        public bool Response { get; set; }
        public string EmailResponse { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ModifiedByUser { get; set; }
        /// <summary>
        /// The DateTime properties are non-nullable and read as DateTime.MinValue when not set.
        /// </summary>
        public DateTime ModifyDate { get; set; }
        public bool canChangeMail { get; set; }
        public int Meio { get; set; }
        public int Direccao { get; set; }
        public int ClienteID { get; set; }
        public int PedidoID { get; set; }
        public int FuncionarioID { get; set; }
        public string LoginUser { get; set; }
        public bool bArchiveKG { get; set; }
        /// <summary>
        /// canChangeMail is the only property set to true by the constructor. A new instance
        /// therefore starts editable, while Response and bArchiveKG start false.
        /// </summary>
        public ObjEmail()
        {
            canChangeMail = true;
        }

    }
}
