/*
 * Turns a list of lookup records into the same records with their display property replaced by a
 * composed key string. SetTranslateListFields maps each TranslateListType to four things: the name
 * of the text property, the name of the value property, a table name and a RescourceKeyType.
 * BuildTranslateKey calls it first. It then reads and writes those properties on each item by name
 * through TypeDescriptor, joining the parts with underscores in the shape the key type names.
 * Items are changed in place and collected into a new list in the same order.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace OBROTRA.Util
{
    public partial class TranslateSwitch
    {
        /// <summary>
        /// Separator and suffix used in the composed keys. ID follows the table name in the
        /// TABLENAME_TABLENAMEID_VALUEFIELD shape and comes before the repeated table name in
        /// TABLENAME_IDTABLENAME_TEXTFIELD.
        /// </summary>
        private static readonly string UNDERSCORE = "_";
        private static readonly string ID = "ID";

        /// <summary>
        /// Fixed prefixes for the PREFIX_VALUEFIELD shape. BuildTranslateKey picks one by list
        /// type, so ObjectPermission, Currency and Language each get their own, and any other list
        /// type mapped to that shape is left unchanged.
        /// </summary>
        private static readonly string PREFIX_PERMISSION = "Object_Name_";
        private static readonly string PREFIX_CURRENCY = "Currency_Currency_";
        private static readonly string PREFIX_LANGUAGE = "Language_Language_";

        /// <summary>
        /// Each member spells, in order, the parts BuildTranslateKey joins with underscores.
        /// TABLENAME is the mapped table name, TEXTFIELD and VALUEFIELD are the values of the
        /// mapped properties, and PREFIX is a fixed string. In TABLENAME_TEXTFIELD_VALUEFIELD the
        /// text part is the property name itself. UNDEFINED matches no case, so items pass through
        /// untouched.
        /// </summary>
        public enum RescourceKeyType
        {
            UNDEFINED,
            TABLENAME_TEXTFIELD,
            TABLENAME_TABLENAME_TEXTFIELD,
            TABLENAME_TABLENAMEID_VALUEFIELD,
            TABLENAME_IDTABLENAME_TEXTFIELD,
            PREFIX_TABLENAME_VALUEFIELD,
            TABLENAME_TEXTFIELD_VALUEFIELD,
            TEXTFIELD,
            VALUEFIELD,
            PREFIX_VALUEFIELD,
            TABLENAME_TABLENAME_VALUEFILED,
        }
        
        /// <summary> 
        /// Corresponde ao campo que irá guardar o resource key de um enumerado.
        /// </summary> 
        public enum TranslateListType
        {
            /// <summary>
            /// Undefined has no mapping in SetTranslateListFields, so its key type stays UNDEFINED
            /// and BuildTranslateKey returns the items unchanged.
            /// </summary>
            Undefined,
            CustomerKnowType,
            PaymentMethod,
            CustomerType,
            ScheduleFrequency,
            StatusType,
            InvoiceType,
            CaseQuality,
            CaseType,
            SuccesProbability,
            Role,
            /// <summary> 
            /// Coloque a palavra com a primeiro letra maiúscula
            /// </summary> 
            ProfileCivilStatus,
            /// <summary> 
            /// Coloque a palavra com a primeiro letra maiúscula 
            /// </summary> 
            CustomerDimension,
            /// <summary> 
            /// Coloque a palavra com a primeiro letra maiúscula 
            /// </summary> 
            ProfileSystemOfProperty,
            DocumentType,
            ObjectPermission,
            Currency,
            Language,
            Sentence,
            SuggestionIntRefCase,
            SuggestionIntRefFolder,
            PrintLayout,
            Country,

        }
        
        /// <summary>
        /// Returns a new list holding the same items, each with its text property overwritten by
        /// the composed key, and reports the text property name through textField so a caller can
        /// bind to it. T needs public properties with the mapped names, because the descriptor
        /// collection yields null for an unknown name and the access then throws. Since items are
        /// changed in place, reference-type items in lst show the new text as well.
        /// </summary>
        public static List<T> BuildTranslateKey<T>(List<T> lst, TranslateListType eListType, out string textField)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            List<T> lstAux = new List<T>();
            string textFieldInner = string.Empty;
            string valueField = string.Empty;
            string tableName = string.Empty;
            RescourceKeyType keyType = RescourceKeyType.UNDEFINED;
            // key is captured by the delegate and shared across items. Each case assigns it afresh
            // before appending, so nothing carries over from the previous item.
            string key = string.Empty;

            // Must run before the loop, since it supplies the property names and the key shape the
            // switch below depends on.
            SetTranslateListFields(eListType, out textFieldInner, out valueField, out tableName, out keyType);
            textField = textFieldInner;

            lst.ForEach(delegate(T item)
            {
                switch (keyType)
                {
                    // For InvoiceType, table KLInvoiceType and a Description of "Credit" give
                    // "KLInvoiceType_Credit". A null text value makes ToString throw.
                    case RescourceKeyType.TABLENAME_TEXTFIELD:
                        key = tableName + UNDERSCORE;
                        key += properties[textFieldInner].GetValue(item).ToString();
                        properties[textFieldInner].SetValue(item, key);
                        break;
                    // The table name is repeated, so a CustomerKnowType text of "Web" becomes
                    // "CustomerKnowType_CustomerKnowType_Web".
                    case RescourceKeyType.TABLENAME_TABLENAME_TEXTFIELD:
                        key = tableName + UNDERSCORE;
                        key = key + tableName + UNDERSCORE;
                        key += properties[textFieldInner].GetValue(item).ToString();
                        properties[textFieldInner].SetValue(item, key);
                        break;
                    // Reads the value property but writes the text property; for Country with
                    // IDCountry 5 the Country text becomes "Country_Country_5".
                    case RescourceKeyType.TABLENAME_TABLENAME_VALUEFILED:
                        key = tableName + UNDERSCORE;
                        key = key + tableName + UNDERSCORE;
                        key += properties[valueField].GetValue(item).ToString();
                        properties[textFieldInner].SetValue(item, key);
                        break;
                    // PaymentMethod with MetodoPagamentoID 3 gives
                    // "MetodoPagamento_MetodoPagamentoID_3". A null value keeps the current text
                    // by writing it back onto itself, and the null-guarded cases below behave the
                    // same way.
                    case RescourceKeyType.TABLENAME_TABLENAMEID_VALUEFIELD:
                        key = tableName + UNDERSCORE;
                        key = key + tableName + ID + UNDERSCORE;
                        if (properties[valueField].GetValue(item) == null)
                            properties[textFieldInner].SetValue(item, properties[textFieldInner].GetValue(item));
                        else
                        {
                            key += properties[valueField].GetValue(item).ToString();
                            properties[textFieldInner].SetValue(item, key);
                        }
                        break;
                    // Joins the table name, an underscore, ID, the table name again, an underscore
                    // and the text, so table Abc with text X gives "Abc_IDAbc_X".
                    case RescourceKeyType.TABLENAME_IDTABLENAME_TEXTFIELD:
                        key = tableName + UNDERSCORE + ID;
                        key = key + tableName + UNDERSCORE;
                        key += properties[textFieldInner].GetValue(item).ToString();
                        properties[textFieldInner].SetValue(item, key);
                        break;
                    // ScheduleFrequency with IDScheduleFrequency 2 gives
                    // "Table_ScheduleFrequency_2".
                    case RescourceKeyType.PREFIX_TABLENAME_VALUEFIELD:
                        key = "Table_" + tableName + UNDERSCORE;
                        if (properties[valueField].GetValue(item) == null)
                            properties[textFieldInner].SetValue(item, properties[textFieldInner].GetValue(item));
                        else
                        {
                            key += properties[valueField].GetValue(item).ToString();
                            properties[textFieldInner].SetValue(item, key);
                        }
                        break;
                    // The middle part is the text property's name, not its value, so StatusType
                    // with Key "Open" gives "WObjectStatusType_StatusType_Open". For
                    // SuccesProbability the text and value share the Description property, so
                    // "High" becomes "SuccessProbability_Description_High".
                    case RescourceKeyType.TABLENAME_TEXTFIELD_VALUEFIELD:
                        key = tableName + UNDERSCORE + textFieldInner + UNDERSCORE;
                        if (properties[valueField].GetValue(item) == null)
                            properties[textFieldInner].SetValue(item, properties[textFieldInner].GetValue(item));
                        else
                        {
                            key += properties[valueField].GetValue(item).ToString();
                            properties[textFieldInner].SetValue(item, key);
                        }
                        break;
                    // The text is taken as already being the key, so nothing is written.
                    case RescourceKeyType.TEXTFIELD:
                        break;
                    case RescourceKeyType.VALUEFIELD:
                        // Copies the raw value object rather than its string, so the text
                        // property's type must accept whatever the Key property holds.
                        properties[textFieldInner].SetValue(item, properties[valueField].GetValue(item));
                        break;
                    case RescourceKeyType.PREFIX_VALUEFIELD:
                        // Only ObjectPermission guards against a null value; a null Acronym or
                        // IDLanguage makes ToString throw. Currency with Acronym "EUR" gives
                        // "Currency_Currency_EUR".
                        if (eListType == TranslateListType.ObjectPermission)
                        {
                            if (properties[valueField].GetValue(item) == null)
                                properties[textFieldInner].SetValue(item, properties[textFieldInner].GetValue(item));
                            else
                            {
                                key = PREFIX_PERMISSION + properties[valueField].GetValue(item).ToString();
                                properties[textFieldInner].SetValue(item, key);
                            }

                        }
                        else if (eListType == TranslateListType.Currency)
                        {
                            key = PREFIX_CURRENCY + properties[valueField].GetValue(item).ToString();
                            properties[textFieldInner].SetValue(item, key);
                        }
                        else if (eListType == TranslateListType.Language)
                        {
                            key = PREFIX_LANGUAGE + properties[valueField].GetValue(item).ToString();
                            properties[textFieldInner].SetValue(item, key);
                        }
                        break;
                }
                // Reached for every key type, including UNDEFINED and TEXTFIELD, so the output
                // matches the input item for item.
                lstAux.Add(item);
            });
            return lstAux;
        }

        /// <summary>
        /// Fills the four outputs for a list type. All start empty and UNDEFINED, so a type without
        /// a case, such as Undefined, yields empty names and no key change. The names must exactly
        /// match property names on the item type given to BuildTranslateKey.
        /// </summary>
        public static void SetTranslateListFields(TranslateListType eListType, out string textField, out string valueField, out string tableName, out RescourceKeyType keyType)
        {
            textField = string.Empty;
            valueField = string.Empty;
            tableName = string.Empty;
            keyType = RescourceKeyType.UNDEFINED;
            switch (eListType)
            {
                case TranslateListType.CustomerKnowType:
                    textField = "CustomerKnowType";
                    valueField = "IDCustomerKnowType";
                    tableName = "CustomerKnowType";
                    keyType = RescourceKeyType.TABLENAME_TABLENAME_TEXTFIELD;
                    break;
                case TranslateListType.PaymentMethod:
                    textField = "MetodoPagamento";
                    valueField = "MetodoPagamentoID";
                    tableName = "MetodoPagamento";
                    keyType = RescourceKeyType.TABLENAME_TABLENAMEID_VALUEFIELD;
                    break;
                case TranslateListType.CustomerType:
                    textField = "CustomerType";
                    valueField = "IDCustomerType";
                    tableName = "CustomerType";
                    keyType = RescourceKeyType.TABLENAME_TABLENAME_TEXTFIELD;
                    break;
                case TranslateListType.ScheduleFrequency:
                    textField = "ScheduleFrequency";
                    valueField = "IDScheduleFrequency";
                    tableName = "ScheduleFrequency";
                    keyType = RescourceKeyType.PREFIX_TABLENAME_VALUEFIELD;
                    break;
                case TranslateListType.StatusType:
                    textField = "StatusType";
                    valueField = "Key";
                    tableName = "WObjectStatusType";
                    keyType = RescourceKeyType.TABLENAME_TEXTFIELD_VALUEFIELD;
                    break;
                case TranslateListType.InvoiceType:
                    textField = "Description";
                    valueField = "IDKLInvoiceType";
                    tableName = "KLInvoiceType";
                    keyType = RescourceKeyType.TABLENAME_TEXTFIELD;
                    break;
                case TranslateListType.CaseQuality:
                    textField = "Description";
                    valueField = string.Empty;
                    tableName = string.Empty; ;
                    keyType = RescourceKeyType.TEXTFIELD;
                    break;
                case TranslateListType.CaseType:
                    textField = "Type";
                    valueField = "Key";
                    tableName = "KLCaseType";
                    keyType = RescourceKeyType.TABLENAME_TEXTFIELD_VALUEFIELD;
                    break;
                case TranslateListType.SuccesProbability:
                    textField = "Description";
                    valueField = "Description";
                    tableName = "SuccessProbability";
                    keyType = RescourceKeyType.TABLENAME_TEXTFIELD_VALUEFIELD;
                    break;
                case TranslateListType.Role:
                    textField = "Role";
                    valueField = string.Empty;
                    tableName = string.Empty;
                    keyType = RescourceKeyType.TEXTFIELD;
                    break;
                case TranslateListType.ProfileCivilStatus:
                case TranslateListType.CustomerDimension:
                case TranslateListType.ProfileSystemOfProperty:
                    // The enum member name plus "Type" becomes the property name, so
                    // ProfileCivilStatus gives "ProfileCivilStatusType"; this is why these members
                    // must keep their capitalisation.
                    textField = eListType + "Type";
                    valueField = "Key";
                    tableName = string.Empty;
                    keyType = RescourceKeyType.VALUEFIELD;
                    break;
                case TranslateListType.DocumentType:
                    textField = "Text";
                    valueField = "Key";
                    tableName = string.Empty;
                    keyType = RescourceKeyType.VALUEFIELD;
                    break;
                case TranslateListType.ObjectPermission:
                    textField = "Name";
                    valueField = "ObjectCode";
                    tableName = string.Empty;
                    keyType = RescourceKeyType.PREFIX_VALUEFIELD;
                    break;
                case TranslateListType.Currency:
                    textField = "Currency";
                    valueField = "Acronym";
                    tableName = string.Empty;
                    keyType = RescourceKeyType.PREFIX_VALUEFIELD;
                    break;
                case TranslateListType.Language:
                    textField = "Language";
                    valueField = "IDLanguage";
                    tableName = string.Empty;
                    keyType = RescourceKeyType.PREFIX_VALUEFIELD;
                    break;
                case TranslateListType.Sentence:
                    textField = "SentenceResult";
                    valueField = "IDKLSentenceResult";
                    tableName = "KLCaseSentenceResult";
                    keyType = RescourceKeyType.TABLENAME_TEXTFIELD;
                    break;
                case TranslateListType.SuggestionIntRefCase:
                    textField = "SuggestionKey";
                    valueField = "IDKLCaseIntRefSuggestion";
                    // Both suggestion lists share the frmOptions table, so a text of "Auto"
                    // becomes "frmOptions_Auto" for either.
                    tableName = "frmOptions";
                    keyType = RescourceKeyType.TABLENAME_TEXTFIELD;
                    break;
                case TranslateListType.SuggestionIntRefFolder:
                    textField = "SuggestionKey";
                    valueField = "IDKLFolderIntRefSuggestion";
                    tableName = "frmOptions";
                    keyType = RescourceKeyType.TABLENAME_TEXTFIELD;
                    break;
                case TranslateListType.PrintLayout:
                    textField = "LayoutKey";
                    valueField = string.Empty;
                    tableName = string.Empty;
                    keyType = RescourceKeyType.TEXTFIELD;
                    break;
                case TranslateListType.Country:
                    textField = "Country";
                    valueField = "IDCountry";
                    tableName = "Country";
                    keyType = RescourceKeyType.TABLENAME_TABLENAME_VALUEFILED;
                    break;
            }
        }
    }
}
