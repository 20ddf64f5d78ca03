/*
 * Translates fixed Portuguese document-type labels inside DataSet text columns into the current UI
 * culture. The public entry point checks ResourcesManager.CurrentCulture and rebuilds the shared
 * static term list through LoadTranslatedKeys when the culture name has changed. It then walks
 * every row of one table, applying each term in list order as a substring replacement to each
 * named column. List order therefore matters: longer labels come before labels they contain, and
 * "(C) "-prefixed labels come before bare words, so a whole label is replaced before a shorter
 * term can rewrite part of it.
 */
using System.Collections.Generic;
using System;
using System.Data;
namespace OBROTRA.Util
{
    public class TranslateUtil
    {
        /// <summary>
        /// Ordered term list shared by all calls, filled by LoadTranslatedKeys and read in list
        /// order by the replacement loop; it stays null until the four-argument overload first
        /// runs.
        /// </summary>
        private static List<TranslatedTerm> docType;
        /// <summary>
        /// Culture name the list was last built for; it starts null, so the first call always
        /// builds the list.
        /// </summary>
        private static string lastCulture; 
        /// <summary>
        /// Translates one column of the first table (index 0).
        /// </summary>
        public static void GlobalizeDocumentByText(ref DataSet ds, string columnName)
        {
            GlobalizeDocumentByText(ref ds, new String[] { columnName }, 0);
        }
        /// <summary>
        /// Translates several columns of the first table.
        /// </summary>
        public static void GlobalizeDocumentByText(ref DataSet ds, string[] columnNames)
        {
            GlobalizeDocumentByText(ref ds, columnNames, 0);
        }
        /// <summary>
        /// Translates one column of the table at iTableIndex.
        /// </summary>
        public static void GlobalizeDocumentByText(ref DataSet ds, string columnName, int iTableIndex)
        {
            GlobalizeDocumentByText(ref ds, new String[] { columnName }, iTableIndex);
        }
        /// <summary>
        /// Rewrites cells in place: the ref parameter is never reassigned, only row values change.
        /// Assigning a DataRow value marks an Unchanged row as Modified, so translated rows show up
        /// as changes until AcceptChanges is called.
        /// </summary>
        public static void GlobalizeDocumentByText(ref DataSet ds, string[] columnNames, int iTableIndex)
        {
            // The reload happens before the DataSet is checked, so even a call with a null DataSet
            // refreshes the list after a culture switch. Example: calls under pt-PT, pt-PT, en-US
            // load the list on the first and third call only.
            if (lastCulture != ResourcesManager.CurrentCulture.Name)
            {
                lastCulture = ResourcesManager.CurrentCulture.Name;
                LoadTranslatedKeys();
            }
            // A null DataSet, one with no tables, or an index outside 0..Tables.Count-1 leaves
            // everything untouched without error.
            if (ds != null && ds.Tables.Count > 0 && iTableIndex >= 0 && iTableIndex < ds.Tables.Count)
            {
                foreach (DataRow dr in ds.Tables[iTableIndex].Rows)
                {
                    // Terms form the middle loop, so for each row one term is applied to all
                    // listed columns before the next term. A later term sees text already
                    // rewritten by earlier ones, and a translation that contains a later original
                    // text is rewritten again.
                    foreach (TranslatedTerm tP in docType)
                    {
                        // Column names absent from the table are skipped one by one, so a mix of
                        // valid and unknown names still translates the valid ones.
                        foreach (string sColName in columnNames)
                            if (dr.Table.Columns.Contains(sColName))
                            {
                                // ToString turns DBNull into an empty string, which contains none
                                // of the non-empty original texts, so null cells stay null. The
                                // match is ordinal and case-sensitive: "FACTURA" does not match
                                // "Factura".
                                if (dr[sColName].ToString().Contains(tP.OriginalText))
                                {
                                    // Replace substitutes every occurrence in the cell. Example:
                                    // "(C) Factura/Recibo 12" becomes the Document_Acronym_7
                                    // resource text followed by " 12".
                                    dr[sColName] = dr[sColName].ToString().Replace(tP.OriginalText, tP.TranslatedText);
                                }
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the term list for the current culture by asking DBUtils.GetResourceString for
        /// each label, passing the Portuguese original as the second argument. The first block
        /// covers "(C) "-prefixed labels under Document_Acronym_ names, the second covers bare
        /// labels under Document_Acronym2_ names, and the last three entries cover other words. In
        /// this file Key only builds the resource name, and the same Key appears in both blocks.
        /// </summary>
        private static void LoadTranslatedKeys()
        {
            // Clearing keeps the same list instance and drops the entries built for the previous
            // culture.
            if (docType == null)
                docType = new List<TranslatedTerm>();
            else docType.Clear();

            // "(C) Factura/Recibo" is added before "(C) Factura" because it contains the shorter
            // text. In the other order, a cell holding the longer label would have only its "(C)
            // Factura" part replaced.
            TranslatedTerm tP = new TranslatedTerm();
            tP.Key = "7";
            tP.OriginalText = "(C) Factura/Recibo";
            // The resource name is formed from Key, here Document_Acronym_7.
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "11";
            // Also placed ahead of "(C) Factura", which it contains, for the same reason as the
            // first entry.
            tP.OriginalText = "(C) Factura Pro-Forma";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "1";
            // Comes after both labels that contain it, so it only acts on cells still holding the
            // plain "(C) Factura" text.
            tP.OriginalText = "(C) Factura";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "10";
            tP.OriginalText = "(C) Talão POS";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "12";
            tP.OriginalText = "(C) Venda a Dinheiro";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "13";
            tP.OriginalText = "(C) Guia de Consignação";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "14";
            tP.OriginalText = "(C) Guia de Devolução";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "19";
            tP.OriginalText = "(C) Abertura";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "52";
            tP.OriginalText = "(C) Recibo Adiantamento";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "54";
            tP.OriginalText = "(C) Recibo Quitação";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "2";
            // Follows "(C) Recibo Adiantamento" and "(C) Recibo Quitação", both of which contain
            // this text.
            tP.OriginalText = "(C) Recibo";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "4";
            tP.OriginalText = "(C) Orçamento";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "5";
            tP.OriginalText = "(C) Encomenda";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "50";
            tP.OriginalText = "(C) Cheque";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "3";
            tP.OriginalText = "(C) Nota Crédito";
            // The literal resource name equals what "Document_Acronym_" + Key would give; the
            // other literal names below follow the same pattern.
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_3", tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "51";
            tP.OriginalText = "(C) Cartão Credito";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_51", tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "55";
            tP.OriginalText = "(C) Nota Provisão";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "56";
            // Placed ahead of "(C) Nota de Honorário", which is a prefix of this label.
            tP.OriginalText = "(C) Nota de Honorário e Depesas";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_56", tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "59";
            tP.OriginalText = "(C) Nota de Honorário";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_59", tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "60";
            tP.OriginalText = "(C) Nota de Depesas";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_60", tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "57";
            tP.OriginalText = "(C) Nota de Lançamento a Crédito";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "53";
            tP.OriginalText = "(C) Nota Lançamento";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_53", tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "58";
            tP.OriginalText = "(C) Nota de Liquidação";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "6";
            // The trailing space is part of the match, so this label is only replaced where a
            // space follows it in the cell.
            tP.OriginalText = "(C) Guia Transporte ";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_6", tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "8";
            tP.OriginalText = "(C) Guia Remessa";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "9";
            tP.OriginalText = "(C) Nota de Débito";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "22";
            tP.OriginalText = "(C) Pagamento";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym_" + tP.Key, tP.OriginalText);
            docType.Add(tP);


            // Bare labels come after all "(C) " entries, so a prefixed label has already been
            // handled whole. If a Document_Acronym_ lookup returns the original text, these
            // entries then also rewrite the words inside it, for example "Factura/Recibo" within
            // "(C) Factura/Recibo".
            tP = new TranslatedTerm();
            tP.Key = "7";
            tP.OriginalText = "Factura/Recibo";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "1";
            // Follows "Factura/Recibo" so that label is replaced as a whole first.
            tP.OriginalText = "Factura";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "54";
            tP.OriginalText = "Recibo Quitação";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "2";
            // "Recibo" is placed after "Factura/Recibo" and "Recibo Quitação". Were it placed before,
            // the combined label would be split and translated piecewise.
            tP.OriginalText = "Recibo";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "3";
            tP.OriginalText = "Nota de Crédito";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "4";
            tP.OriginalText = "Orçamento";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "5";
            tP.OriginalText = "Encomenda";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "6";
            tP.OriginalText = "Guia Transporte";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "8";
            tP.OriginalText = "Guia de Remessa";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "9";
            tP.OriginalText = "Nota de Débito";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "11";
            tP.OriginalText = "Fact. Pro-Form";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "12";
            tP.OriginalText = "Venda Dinheiro";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "13";
            tP.OriginalText = "G Consignação";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "14";
            tP.OriginalText = "Guia Devolução";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "19";
            tP.OriginalText = "Abertura Saldo";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "52";
            tP.OriginalText = "R Adiantamento";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "57";
            tP.OriginalText = "N Lanc. Crédito";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "53";
            tP.OriginalText = "Nota Lançamento";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "55";
            tP.OriginalText = "Nota Provisão";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "56";
            tP.OriginalText = "N Honorá. Desp.";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "58";
            tP.OriginalText = "NLiq";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "59";
            tP.OriginalText = "N Honorários";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);

            tP = new TranslatedTerm();
            tP.Key = "60";
            tP.OriginalText = "N Despesas";
            tP.TranslatedText = DBUtils.GetResourceString("Document_Acronym2_" + tP.Key, tP.OriginalText);
            docType.Add(tP);



            //other
            tP = new TranslatedTerm();
            // Keys "-1" to "-3" are built by string concatenation and take no part in the lookups;
            // these entries name their resources directly.
            tP.Key = "-" + 1;
            tP.OriginalText = "(Pagamento)";
            // The resource text is wrapped in parentheses to keep the shape of "(Pagamento)": with
            // a resource of "Payment", "x (Pagamento)" becomes "x (Payment)".
            tP.TranslatedText = "(" + DBUtils.GetResourceString("Document_Acronym_Payment", tP.OriginalText) + ")";
            docType.Add(tP);
            tP = new TranslatedTerm();
            tP.Key = "-" + 2;
            tP.OriginalText = "Despesa:";
            // Appends ": " to the resource text, so "Despesa:10" becomes the translated word
            // followed by ": 10", with one more space than the original.
            tP.TranslatedText = DBUtils.GetResourceString("WClass_Nome_5", tP.OriginalText) + ": ";
            docType.Add(tP);
            tP = new TranslatedTerm();
            tP.Key = "-" + 3;
            tP.OriginalText = "Honorário:";
            tP.TranslatedText = DBUtils.GetResourceString("WClass_Nome_6", tP.OriginalText) + ": ";
            docType.Add(tP);

        }
    }
}
