using System.Xml.Serialization;

namespace OBROTRA.SAFTPT.Classes
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01")]
[System.Xml.Serialization.XmlRootAttribute("ShipFrom", Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01", IsNullable = false)]
public class ShippingPointStructure {
    private string deliveryIDField;
    
    private System.DateTime deliveryDateField;
    
    private bool deliveryDateFieldSpecified;
    
    private AddressStructure addressField;
    
    public string DeliveryID {
        get {
            return this.deliveryIDField;
        }
        set {
            this.deliveryIDField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
    public System.DateTime DeliveryDate {
        get {
            return this.deliveryDateField;
        }
        set {
            this.deliveryDateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DeliveryDateSpecified {
        get {
            return this.deliveryDateFieldSpecified;
        }
        set {
            this.deliveryDateFieldSpecified = value;
        }
    }
    
    public AddressStructure Address {
        get {
            return this.addressField;
        }
        set {
            this.addressField = value;
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01", IsNullable = false)]
public class References {
    private CreditNote creditNoteField;
    
    public CreditNote CreditNote {
        get {
            return this.creditNoteField;
        }
        set {
            this.creditNoteField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01", IsNullable = false)]
public class Currency {
    private string currencyCodeField;
    
    private decimal itemField;
    
    private ItemChoiceType4 itemElementNameField;
    
    public string CurrencyCode {
        get {
            return this.currencyCodeField;
        }
        set {
            this.currencyCodeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("CurrencyCreditAmount", typeof(decimal))]
    [System.Xml.Serialization.XmlElementAttribute("CurrencyDebitAmount", typeof(decimal))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public decimal Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType4 ItemElementName {
        get {
            return this.itemElementNameField;
        }
        set {
            this.itemElementNameField = value;
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01")]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01", IsNullable = false)]
public class Settlement {
    private string settlementDiscountField;
    
    private decimal settlementAmountField;
    
    private bool settlementAmountFieldSpecified;
    
    private System.DateTime settlementDateField;
    
    private bool settlementDateFieldSpecified;
    
    private PaymentMechanism paymentMechanismField;
    
    private bool paymentMechanismFieldSpecified;
    
    public string SettlementDiscount {
        get {
            return this.settlementDiscountField;
        }
        set {
            this.settlementDiscountField = value;
        }
    }
    
    public decimal SettlementAmount {
        get {
            return this.settlementAmountField;
        }
        set {
            this.settlementAmountField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SettlementAmountSpecified {
        get {
            return this.settlementAmountFieldSpecified;
        }
        set {
            this.settlementAmountFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
    public System.DateTime SettlementDate {
        get {
            return this.settlementDateField;
        }
        set {
            this.settlementDateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SettlementDateSpecified {
        get {
            return this.settlementDateFieldSpecified;
        }
        set {
            this.settlementDateFieldSpecified = value;
        }
    }
    
    public PaymentMechanism PaymentMechanism {
        get {
            return this.paymentMechanismField;
        }
        set {
            this.paymentMechanismField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PaymentMechanismSpecified {
        get {
            return this.paymentMechanismFieldSpecified;
        }
        set {
            this.paymentMechanismFieldSpecified = value;
        }
    }
}
}
