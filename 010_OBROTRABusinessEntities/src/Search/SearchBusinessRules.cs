/*
 * Turns a search request into a query and returns the first result table. The context-based Search
 * copies values from a filter Hashtable of SearchField objects into a fixed set of named
 * parameters and passes them to a SearchDataAccess method. The three template contexts work
 * differently: they describe columns and a table, point the shared _db at the DBKSIInstance
 * database and call the generic Search. That overload writes a SELECT over the given columns and
 * tables, turns each filter into a bracket-quoted condition with a numbered parameter, and runs it
 * on _db. QuoteIdentifier does the quoting.
 */
namespace OBROTRA.BusinessEntities.Search
{
    using OBROTRA.BusinessEntities;
    using OBROTRA.DataAccess.SearchDataAccess;
    using OBROTRA.Util;
    using OBROTRA.Util.Enums;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// Static search entry points. BaseBusinessRules supplies the SQLExecuteDataSet helper that is
    /// used when a generated query has no parameters.
    /// </summary>
    public class SearchBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Database the generic Search runs against. Every caller shares it and it keeps whatever
        /// instance was last assigned, so it must be set before the three-argument Search is
        /// called.
        /// </summary>
        private static Database _db;

        /// <summary>
        /// Dispatches on the context. Filter keys are bare names such as "IDKLFolder", and each key
        /// that is present must map to a SearchField. Contexts not handled below yield null instead
        /// of a table.
        /// </summary>
        public static DataTable Search(EnumSearchContext enumSearch, Hashtable hFilterFields)
        {
            Hashtable hashtable2;
            Hashtable hashtable3;

            // Each stored-search context fills this with every parameter its data-access call
            // expects. Any key with no matching filter keeps its initial value.
            Hashtable inParameters = new Hashtable();
            switch (enumSearch)
            {
                case EnumSearchContext.Folder:
                    inParameters.Add("@IDKLFolder", null);
                    inParameters.Add("@IDEntity_Contacto", null);
                    inParameters.Add("@InternalReference", null);
                    inParameters.Add("@Description", null);
                    inParameters.Add("@IDAttributeJurist", null);
                    inParameters.Add("@IDAttributeCourt", null);
                    inParameters.Add("@IDAttributeCustomer", null);
                    // Unlike the other parameters this one starts as false, not null, so the
                    // search always receives a concrete flag.
                    inParameters.Add("@IDEntityIsCustomer", false);

                    if (hFilterFields.ContainsKey("IDKLFolder"))
                    {
                        // int.Parse throws on a null or non-numeric FieldValue, so a value such as
                        // "12a" aborts the whole search with a FormatException instead of being
                        // skipped.
                        inParameters["@IDKLFolder"] = int.Parse(((SearchField)hFilterFields["IDKLFolder"]).FieldValue);
                    }
                    if (hFilterFields.ContainsKey("IDEntity"))
                    {
                        inParameters["@IDEntity_Contacto"] = int.Parse(((SearchField)hFilterFields["IDEntity"]).FieldValue);
                    }
                    if (hFilterFields.ContainsKey("InternalReference"))
                    {
                        inParameters["@InternalReference"] = ((SearchField)hFilterFields["InternalReference"]).FieldValue;
                    }
                    if (hFilterFields.ContainsKey("Description"))
                    {
                        inParameters["@Description"] = ((SearchField)hFilterFields["Description"]).FieldValue;
                    }
                    if (hFilterFields.ContainsKey("IDAttributeJurist"))
                    {
                        inParameters["@IDAttributeJurist"] = int.Parse(((SearchField)hFilterFields["IDAttributeJurist"]).FieldValue);
                    }
                    if (hFilterFields.ContainsKey("IDAttributeCourt"))
                    {
                        inParameters["@IDAttributeCourt"] = int.Parse(((SearchField)hFilterFields["IDAttributeCourt"]).FieldValue);
                    }
                    if (hFilterFields.ContainsKey("IDAttributeCustomer"))
                    {
                        inParameters["@IDAttributeCustomer"] = int.Parse(((SearchField)hFilterFields["IDAttributeCustomer"]).FieldValue);
                    }
                    if (hFilterFields.ContainsKey("IDEntityIsCustomer"))
                    {
                        // bool.Parse accepts "true" or "false" in any letter case; any other text
                        // throws a FormatException.
                        inParameters["@IDEntityIsCustomer"] = bool.Parse(((SearchField)hFilterFields["IDEntityIsCustomer"]).FieldValue);
                    }
                    // Only the first table of the returned DataSet is handed back; any further
                    // result tables are dropped.
                    return SearchDataAccess.SearchKLFolder(inParameters).Tables[0];

                // Template contexts build the query text here instead of calling SearchDataAccess.
                // The filters go unchanged to the generic Search, so each SearchField's FieldName
                // must be a real column of the template table.
                case EnumSearchContext.TaskTemplate:
                    hashtable3 = new Hashtable();
                    hashtable2 = new Hashtable();
                    // Column names are the keys and aliases are the values; an empty value means
                    // no "as" clause. A Hashtable does not keep insertion order, so the SELECT
                    // column order is not the order written here.
                    hashtable2.Add("IDKSITemplateTask", "");
                    hashtable2.Add("InternalReference", "");
                    hashtable2.Add("Title", "");
                    hashtable2.Add("IDCategory", "");
                    hashtable2.Add("IDKLCaseQuality", "");
                    hashtable2.Add("GenerateFee", "");
                    // The alias is written into the key itself, so the key is emitted verbatim as
                    // "IDCategoryFolder as FolderCategory" and the empty value adds nothing more.
                    hashtable2.Add("IDCategoryFolder as FolderCategory", "");
                    hashtable3.Add("OBROTRATemplateTask", "");
                    // Assigned just before the call because the generic Search reads the static
                    // _db instead of taking a database argument.
                    _db = ConnectionManager.GetInstance().DBKSIInstance();
                    return Search(hashtable2, hashtable3, hFilterFields).Tables[0];

                case EnumSearchContext.DeadlineTemplate:
                    hashtable3 = new Hashtable();
                    hashtable2 = new Hashtable();
                    hashtable2.Add("IDKSITemplateDeadline", "");
                    hashtable2.Add("Title", "");
                    hashtable2.Add("IDType", "");
                    hashtable2.Add("DurationDays", "");
                    hashtable2.Add("PublishOutlook", "");
                    hashtable2.Add("PublishLawfirm", "");
                    hashtable2.Add("Notes", "");
                    hashtable3.Add("OBROTRATemplateDeadline", "");
                    _db = ConnectionManager.GetInstance().DBKSIInstance();
                    return Search(hashtable2, hashtable3, hFilterFields).Tables[0];

                case EnumSearchContext.ExpenseTemplate:
                    hashtable3 = new Hashtable();
                    hashtable2 = new Hashtable();
                    hashtable2.Add("IDKSITemplateExpense", "");
                    hashtable2.Add("InternalReference", "");
                    hashtable2.Add("Title", "");
                    hashtable2.Add("IDCategory", "");
                    hashtable2.Add("IDKLCaseQuality", "");
                    hashtable3.Add("OBROTRATemplateExpense", "");
                    _db = ConnectionManager.GetInstance().DBKSIInstance();
                    return Search(hashtable2, hashtable3, hFilterFields).Tables[0];

                case EnumSearchContext.Customer:
                    inParameters.Add("@IDAttributeCustomer", null);
                    inParameters.Add("@Name", null);
                    inParameters.Add("@IDKLFolder", null);
                    inParameters.Add("@InternalReference", null);
                    // This key is spelled "@IDEntity", as the filter below writes it.
                    // Hashtable keys are case-sensitive, so both must match for one entry.
                    inParameters.Add("@IDEntity", null);
                    inParameters.Add("@IDKLCase", null);

                    if (hFilterFields.ContainsKey("IDAttributeCustomer"))
                    {
                        inParameters["@IDAttributeCustomer"] = int.Parse(((SearchField)hFilterFields["IDAttributeCustomer"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("Name"))
                    {
                        inParameters["@Name"] = ((SearchField)hFilterFields["Name"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDKLFolder"))
                    {
                        inParameters["@IDKLFolder"] = int.Parse(((SearchField)hFilterFields["IDKLFolder"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("InternalReference"))
                    {
                        inParameters["@InternalReference"] = ((SearchField)hFilterFields["InternalReference"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDEntity"))
                    {
                        inParameters["@IDEntity"] = int.Parse(((SearchField)hFilterFields["IDEntity"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("IDKLCase"))
                    {
                        inParameters["@IDKLCase"] = int.Parse(((SearchField)hFilterFields["IDKLCase"]).FieldValue);
                    }

                    return SearchDataAccess.SearchCustomer(inParameters).Tables[0];

                // As in Folder, the filter key "IDEntity" fills "@IDEntity_Contacto" here, while
                // Customer, Contact and OtherSide put it under "@IDEntity".
                case EnumSearchContext.KLCases:
                    inParameters.Add("@IDKLCase", null);
                    inParameters.Add("@IDKLFolder", null);
                    inParameters.Add("@IDEntity_Contacto", null);
                    inParameters.Add("@InternalReference", null);
                    inParameters.Add("@Description", null);
                    inParameters.Add("@JudicialCaseNumber", null);
                    inParameters.Add("@IDAttributeJurist", null);
                    inParameters.Add("@IDAttributeCourt", null);
                    inParameters.Add("@IDAttributeCustomer", null);
                    inParameters.Add("@CaseSource", null);

                    if (hFilterFields.ContainsKey("IDKLCase"))
                    {
                        inParameters["@IDKLCase"] = int.Parse(((SearchField)hFilterFields["IDKLCase"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("IDKLFolder"))
                    {
                        inParameters["@IDKLFolder"] = int.Parse(((SearchField)hFilterFields["IDKLFolder"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("IDEntity"))
                    {
                        inParameters["@IDEntity_Contacto"] = int.Parse(((SearchField)hFilterFields["IDEntity"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("InternalReference"))
                    {
                        inParameters["@InternalReference"] = ((SearchField)hFilterFields["InternalReference"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("Description"))
                    {
                        inParameters["@Description"] = ((SearchField)hFilterFields["Description"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("JudicialCaseNumber"))
                    {
                        inParameters["@JudicialCaseNumber"] = ((SearchField)hFilterFields["JudicialCaseNumber"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDAttributeJurist"))
                    {
                        inParameters["@IDAttributeJurist"] = int.Parse(((SearchField)hFilterFields["IDAttributeJurist"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("IDAttributeCourt"))
                    {
                        inParameters["@IDAttributeCourt"] = int.Parse(((SearchField)hFilterFields["IDAttributeCourt"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("IDAttributeCustomer"))
                    {
                        inParameters["@IDAttributeCustomer"] = int.Parse(((SearchField)hFilterFields["IDAttributeCustomer"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("CaseSource"))
                    {
                        inParameters["@CaseSource"] = ((SearchField)hFilterFields["CaseSource"]).FieldValue;
                    }
                    return SearchDataAccess.SearchKLCase(inParameters).Tables[0];

                case EnumSearchContext.Attributes:
                    inParameters.Add("@Name", null);
                    inParameters.Add("@IDEntity", null);
                    inParameters.Add("@Circle", null);
                    inParameters.Add("@JudicialDistrict", null);
                    inParameters.Add("@Relation", null);

                    if (hFilterFields.ContainsKey("Name"))
                    {
                        inParameters["@Name"] = ((SearchField)hFilterFields["Name"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDAttributeCourt"))
                    {
                        inParameters["@IDAttributeCourt"] = int.Parse(((SearchField)hFilterFields["IDAttributeCourt"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("Circle"))
                    {
                        inParameters["@Circle"] = ((SearchField)hFilterFields["Circle"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("Circle"))
                    {
                        inParameters["@JudicialDistrict"] = ((SearchField)hFilterFields["Circle"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("Circle"))
                    {
                        inParameters["@Relation"] = ((SearchField)hFilterFields["Circle"]).FieldValue;
                    }

                    return SearchDataAccess.SearchAttributeCourt(inParameters).Tables[0];

                case EnumSearchContext.Contact:

                    inParameters.Add("@Name", null);
                    inParameters.Add("@IDEntity", null);
                    inParameters.Add("@Communication", null);

                    if (hFilterFields.ContainsKey("Name"))
                    {
                        inParameters["@Name"] = ((SearchField)hFilterFields["Name"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDEntity"))
                    {
                        inParameters["@IDEntity"] = int.Parse(((SearchField)hFilterFields["IDEntity"]).FieldValue);

                    }

                    if (hFilterFields.ContainsKey("Communication"))
                    {
                        inParameters["@Communication"] = ((SearchField)hFilterFields["Communication"]).FieldValue;
                    }

                    return SearchDataAccess.SearchContact(inParameters).Tables[0];


                // This context takes no IDEntity filter. Jurist and folder IDs are parsed as
                // integers; name and communication pass through as text.
                case EnumSearchContext.SolicitorJuristLawyer:
                    inParameters.Add("@Name", null);
                    inParameters.Add("@IDAttributeJurist", null);
                    inParameters.Add("@Communication", null);
                    inParameters.Add("@IDKLFolder", null);

                    if (hFilterFields.ContainsKey("Name"))
                    {
                        inParameters["@Name"] = ((SearchField)hFilterFields["Name"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDAttributeJurist"))
                    {
                        inParameters["@IDAttributeJurist"] = int.Parse(((SearchField)hFilterFields["IDAttributeJurist"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("Communication"))
                    {
                        inParameters["@Communication"] = ((SearchField)hFilterFields["Communication"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDKLFolder"))
                    {
                        inParameters["@IDKLFolder"] = int.Parse(((SearchField)hFilterFields["IDKLFolder"]).FieldValue);
                    }

                    return SearchDataAccess.SearchSolicitorJuristLawyer(inParameters).Tables[0];

                // Same parameters and filter handling as Contact; only the data-access call
                // differs.
                case EnumSearchContext.OtherSide:

                    inParameters.Add("@Name", null);
                    inParameters.Add("@IDEntity", null);
                    inParameters.Add("@Communication", null);

                    if (hFilterFields.ContainsKey("Name"))
                    {
                        inParameters["@Name"] = ((SearchField)hFilterFields["Name"]).FieldValue;
                    }

                    if (hFilterFields.ContainsKey("IDEntity"))
                    {
                        inParameters["@IDEntity"] = int.Parse(((SearchField)hFilterFields["IDEntity"]).FieldValue);
                    }

                    if (hFilterFields.ContainsKey("Communication"))
                    {
                        inParameters["@Communication"] = ((SearchField)hFilterFields["Communication"]).FieldValue;
                    }

                    return SearchDataAccess.SearchKLOthers(inParameters).Tables[0];


                // Any other context returns null, so callers must check the result before using it
                // as a table.
                default:
                    return null;
            }
        }

        public static DataSet Search(Hashtable hReturnFields, Hashtable hTables, Hashtable hFilterFields)
        {
            StringBuilder builder = new StringBuilder();
            Hashtable parameters = new Hashtable();
            // Incremented once per filter as it is written, so parameters are named @p0, @p1 and
            // so on in filter enumeration order. An IsNot filter still uses up a number without
            // adding a parameter.
            int parameterIndex = 0;
            if ((hTables == null) || (hTables.Count == 0))
            {
                return null;
            }
            builder.Append("Select ");
            if (hReturnFields != null)
            {
                IDictionaryEnumerator enumerator1 = hReturnFields.GetEnumerator();
                while (enumerator1.MoveNext())
                {
                    builder.Append(enumerator1.Key.ToString());
                    // A non-empty value becomes the alias, so key "Title" with value "T" is
                    // written as "Title as T".
                    if ((enumerator1.Value != null) && (enumerator1.Value.ToString() != ""))
                    {
                        builder.Append(" as ");
                        builder.Append(enumerator1.Value.ToString());
                    }
                    builder.Append(", ");
                }
                // Drops the ", " separator left after the last column.
                if (builder.ToString().EndsWith(", "))
                {
                    builder.Remove(builder.Length - 2, 2);
                }
            }
            else
            {
                // A null column set selects every column.
                builder.Append("* ");
            }
            builder.Append(" from ");
            // Several tables are listed comma-separated, which SQL treats as a cross join unless
            // the filters relate them.
            IDictionaryEnumerator enumerator2 = hTables.GetEnumerator();
            while (enumerator2.MoveNext())
            {
                builder.Append(enumerator2.Key.ToString());
                if ((enumerator2.Value != null) && (enumerator2.Value.ToString() != ""))
                {
                    builder.Append(" as ");
                    builder.Append(enumerator2.Value.ToString());
                }
                builder.Append(", ");
            }
            if (builder.ToString().EndsWith(", "))
            {
                builder.Remove(builder.Length - 2, 2);
            }
            if ((hFilterFields != null) && (hFilterFields.Count > 0))
            {
                builder.Append(" where ");
                // Only the SearchField values are used; the Hashtable keys play no part in the
                // SQL, and every condition is joined with "and".
                foreach (SearchField field in hFilterFields.Values)
                {
                    string parameterName = "@p" + parameterIndex++;
                    // Filter column names go through QuoteIdentifier, while the return-field and
                    // table names above are inserted as given.
                    builder.Append(QuoteIdentifier(field.FieldName));
                    switch (field.Operator)
                    {
                        case EnumFilterComparisionOperator.Equal:
                            builder.Append(" = ");
                            builder.Append(parameterName);
                            // A null value is bound as an empty string, so it matches empty text,
                            // not SQL NULL.
                            parameters.Add(parameterName, field.FieldValue ?? "");
                            break;
                        case EnumFilterComparisionOperator.LikeEquals:
                            builder.Append(" like ");
                            builder.Append(parameterName);
                            // The value is wrapped in % on both sides, so "fee" matches any text
                            // containing it; a null value becomes "%%".
                            parameters.Add(parameterName, "%" + field.FieldValue + "%");
                            break;
                        case EnumFilterComparisionOperator.IsNot:
                            // IsNot accepts only the text "null" (any case, surrounding spaces
                            // trimmed) and writes "is not null" with no parameter. Any other value
                            // throws ArgumentException before the query runs.
                            if (!string.Equals((field.FieldValue ?? "").Trim(), "null", StringComparison.OrdinalIgnoreCase))
                            {
                                throw new ArgumentException("Only NULL can be used with the IS NOT operator.");
                            }
                            builder.Append(" is not null");
                            break;
                        // Any other operator is handled exactly like Equal.
                        default:
                            builder.Append(" = ");
                            builder.Append(parameterName);
                            parameters.Add(parameterName, field.FieldValue ?? "");
                            break;
                    }
                    builder.Append(" and ");
                }
                // Removes the five-character " and " left after the last condition.
                if (builder.ToString().EndsWith(" and "))
                {
                    builder.Remove(builder.Length - 5, 5);
                }
            }
            if (builder.ToString().EndsWith(" where "))
            {
                builder.Remove(builder.Length - 7, 7);
            }
            // With no parameters (no filters, or only IsNot ones) the text goes to the inherited
            // SQLExecuteDataSet; otherwise a parameterized command is built on _db.
            if (parameters.Count == 0)
            {
                return SQLExecuteDataSet(_db, builder.ToString());
            }
            DbCommand command = _db.GetSqlStringCommand(builder.ToString());
            foreach (DictionaryEntry parameter in parameters)
            {
                // Every parameter is bound as DbType.String, whatever the SearchField's DataType.
                _db.AddInParameter(command, parameter.Key.ToString(), DbType.String, parameter.Value);
            }
            return _db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Wraps each dot-separated part of a column name in square brackets, first removing
        /// brackets already present so a name is not wrapped twice. For example, "dbo.Title"
        /// becomes "[dbo].[Title]", and "[My]]Col]" comes back as "[My]]Col]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                // Only a part that both starts with [ and ends with ] counts as already quoted;
                // its inner ]] is turned back into ] before it is escaped again.
                if (part.Length >= 2 && part.StartsWith("[") && part.EndsWith("]"))
                {
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                }
                // Any ] in the name is doubled, the T-SQL escape inside brackets, so the closing
                // bracket added here is the only one that ends the identifier.
                parts[i] = "[" + part.Replace("]", "]]") + "]";
            }
            return string.Join(".", parts);
        }
    }

}
