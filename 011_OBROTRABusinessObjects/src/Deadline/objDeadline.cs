using System;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.File;
using OBROTRA.Util.Enums;
using System.Collections;

namespace OBROTRA.BusinessObjects.Deadline
{
    public class objDeadline
    {
        public int IDDeadline{get;set;}
        public int IDKLFolder{get;set;}
        public int IDKLCase{get;set;}
        public DateTime Date {get;set;}                     // Data de início.
        public DateTime DateEnd {get;set;}                  // Data termino.
        public DateTime ReminderDate { get; set; }          // Data de aviso antecipado
        public int IDDeadlineType{get;set;}
        public string DeadLineType {get;set;}               // Tipo de prazo.
        public string Title{get;set;}                       // Título.
        public int IDEntityAssignedTo1{get;set;}            // Atribuído a.
        public int IDEntityAssignedTo2 { get; set; }        // Atribuído a.
        /// <summary>
        /// These two are public fields, not properties, so reflection or data binding that looks
        /// only at properties will miss them.
        /// </summary>
        public string CustomerManagerLogin;                 // consoante a pessoa selecionada no campo atribuido a, este campo é o login do prazo
        public string CustomerManagerDomain;                // consoante a pessoa selecionada no campo atribuido a, este campo é o dominio do prazo
        public bool SendToCustomerManager { get; set; }     // Notificar o Gestor do Cliente
        public bool SendToFolderManager { get; set; }       // Notificar o Gestor do Processo
        public int IDLocalization{get;set;}
        public string Localization {get;set;}               // Localização
        public string Local {get;set;}                       // Local.
        public int IDDeadlineStatus{get;set;}
        public string DeadlineStatus {get;set;}             // Estado de prazo.
        public bool GenerateAlert{get;set;}                 // Gerar alerta.
        public bool PublishOutlook{get;set;}                // Publicar no calendário.
        /// <summary>
        /// Set once the deadline has been published to the calendar; together with OutlookItemType
        /// it identifies the published item for later updates.
        /// </summary>
        public string IDOutlookRecord {get;set;}            // Referência do registo em Outlook
        public EnumOutlookItemType OutlookItemType { get; set; }            // item type
        public bool PublishLawfirm {get;set;}               // Publicar em Advocaciaonline.
        public string IDLawfirmRecord {get;set;}            // Referência do registo em advogado online
        public bool PublishKLSchedule {get;set;}            // Publicar na agenda
        public string Notes {get;set;}                      // Observações.
        public string Folder{get;set;}
        public string Case{get;set;}
        public string Customer{get;set;}
        public int IDEntityCustomer {get;set;}
        public bool AllDayEvent{get;set;}
        public string Recipients{get;set;}

        public int IDUserAssigned1 { get; set; }        // IDUser Atribuido a
        public int IDUserAssigned2 { get; set; }        // IDUser Atribuido a

        /// <summary>
        /// Stores the outlook object
        /// </summary>
        public object OutlookItem { get; set; }

        /// <summary>
        /// Stores the hash values by type that identifying an external record in lawfirmonline 
        /// </summary>
        public System.Collections.Hashtable LawfirmValues { get; set; }

        public int IDKLScheduleItem { get; set; }

        public string JudicialCaseDetails { get; set; }

        /// <summary>
        /// Stores a list of files for import to lawfirm online
        /// </summary>
        public List<objFile> Files{get;set;}

        /// <summary>
        /// contains the filenames that has been added to advocacia online
        /// </summary>
        public List<string> LawfirmAttachmentNames {get; set;}

        public int CreatedByUser { get; set; }

        /// <summary>
        /// Set default values to prevent errors
        /// </summary>
        public objDeadline()
        {
            this.Folder = string.Empty;
            this.Case = string.Empty;
            this.Customer = string.Empty;
            this.CustomerManagerDomain = string.Empty;
            this.CustomerManagerLogin = string.Empty;
         }
    }
}
