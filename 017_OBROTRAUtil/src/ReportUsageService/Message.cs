namespace OBROTRA.Util.ReportUsageService {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Message {
        
        private string msgField;
        
        private string dateField;
        
        private int iDMsgField;
        
        private bool showMsgField;
        
        /// <remarks/>
        public string msg {
            get {
                return this.msgField;
            }
            set {
                this.msgField = value;
            }
        }
        
        /// <remarks/>
        public string date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        public int IDMsg {
            get {
                return this.iDMsgField;
            }
            set {
                this.iDMsgField = value;
            }
        }
        
        /// <remarks/>
        public bool showMsg {
            get {
                return this.showMsgField;
            }
            set {
                this.showMsgField = value;
            }
        }
    }
}
