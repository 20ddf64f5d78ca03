namespace SAFT_1_01 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:OECD:StandardAuditFile-Tax:PT_1.01_01")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:OECD:StandardAuditFile-Tax:PT_1.01_01", IsNullable=false)]
    public partial class AuditFile {
        
        private Header headerField;
        
        private object[] masterFilesField;
        
        private GeneralLedgerEntries generalLedgerEntriesField;
        
        private SourceDocuments sourceDocumentsField;
        
        /// <remarks/>
        public Header Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Supplier", typeof(Supplier), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaxTable", typeof(TaxTable), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Customer", typeof(Customer), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Product", typeof(Product), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("GeneralLedger", typeof(GeneralLedger), IsNullable=false)]
        public object[] MasterFiles {
            get {
                return this.masterFilesField;
            }
            set {
                this.masterFilesField = value;
            }
        }
        
        /// <remarks/>
        public GeneralLedgerEntries GeneralLedgerEntries {
            get {
                return this.generalLedgerEntriesField;
            }
            set {
                this.generalLedgerEntriesField = value;
            }
        }
        
        /// <remarks/>
        public SourceDocuments SourceDocuments {
            get {
                return this.sourceDocumentsField;
            }
            set {
                this.sourceDocumentsField = value;
            }
        }
    }
}
