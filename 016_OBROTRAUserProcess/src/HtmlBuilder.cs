/*
 * Turns stored HTML console templates into finished HTML strings, one for a user-profile console
 * and one for folder or case history pages. Each public entry point first fills the static
 * contextProps (and replaceProps for history), then calls a builder that loads the template into
 * an mshtml document. The builder reads each OBROTRATag cell's KSITAG XML into a KLConsoleTag,
 * lets KLConsoleBusinessRules complete the tags, and fills table rows from each tag's query. The
 * console path then adds a schedule, while the history path writes replaceProps into elements and
 * localizes the title and labels. Values set by one call stay in the static lists for later calls.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using OBROTRA.Util;

using mshtml;
using System.Xml;
using OBROTRA.BusinessEntities.KLConsole;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Fills HTML console templates by replacing OBROTRATag placeholders with query results and
    /// resolved parameters. The static lists are shared by every call.
    /// </summary>
    public class HtmlBuilder
    {
        /// <summary>
        /// Backing store for contextProps, holding name/value pairs that KSITAG parameters marked
        /// PROG resolve against. Keys are matched case-insensitively by comparing ToUpper forms.
        /// </summary>
        private static List<KeyValuePair<string, string>> _contextProps;
        /// <summary>
        /// Creates the list on first read, so callers never see null even before any entry point
        /// has run. The history entry points replace it wholesale through the setter.
        /// </summary>
        private static List<KeyValuePair<string, string>> contextProps
        {
            get
            {
                if ( _contextProps == null )
                {
                    _contextProps = new List<KeyValuePair<string, string>> ( );
                }
                return _contextProps;
            }
            set
            {
                _contextProps = value;
            }
        }


        /// <summary>
        /// Backing store for replaceProps. Each key is an element id in the history template, and
        /// its value becomes that element's text. Only getFolderHistoryHtml reads it, and
        /// GetConsoleDocument leaves it untouched.
        /// </summary>
        private static List<KeyValuePair<string, string>> _replaceProps;
        /// <summary>
        /// Creates the list on first read in the same way as contextProps.
        /// </summary>
        private static List<KeyValuePair<string, string>> replaceProps
        {
            get
            {
                if ( _replaceProps == null )
                {
                    _replaceProps = new List<KeyValuePair<string, string>> ( );
                }
                return _replaceProps;
            }
            set
            {
                _replaceProps = value;
            }
        }

      
        /// <summary>
        /// Stores idEntityLawyer and the current long date in contextProps so that KSITAG
        /// parameters with value PROG can pick them up, then builds the console for the given
        /// profile.
        /// </summary>
        public static string GetConsoleDocument ( Enums.EnumUserProfile enumUserProfile, int idEntityLawyer )
        {
            string retHtml;
            // The list is static, so any earlier idEntityLawyer entry is removed before the value
            // of this call is added. The same holds for DateTimeNow.
            KeyValuePair<string, string> kvpEntityLawyer = contextProps.Find ( item => item.Key.ToUpper ( ) == "idEntityLawyer".ToUpper ( ) );
            // If there is no entry yet, Find returns a default pair whose Key is null and the
            // value is simply added. If there is an entry, Remove succeeds and the new value
            // replaces it. Either way exactly one idEntityLawyer entry remains.
            if ( kvpEntityLawyer.Key == null || contextProps.Remove ( kvpEntityLawyer ) )
            {
                contextProps.Add ( new KeyValuePair<string, string> ( "idEntityLawyer", idEntityLawyer.ToString ( ) ) );
            }

            // DateTimeNow is stored as a long date string, so a tag with no query can show it as
            // plain text.
            KeyValuePair<string, string> kvpDateNow = contextProps.Find ( item => item.Key.ToUpper ( ) == "DateTimeNow".ToUpper ( ) );
            if ( kvpDateNow.Key == null || contextProps.Remove ( kvpDateNow ) )
            {
                contextProps.Add ( new KeyValuePair<string, string> ( "DateTimeNow", DateTime.Now.ToLongDateString() ) );
            }

            retHtml = getConsoleHtml ( enumUserProfile );

            return retHtml;
        }

        /// <summary>
        /// Loads the console template for the profile, turns every OBROTRATag into a KLConsoleTag,
        /// and fills each tag's target cell. It then appends the schedule and returns the whole
        /// document's outer HTML.
        /// </summary>
        private static string getConsoleHtml ( Enums.EnumUserProfile enumUserProfile )
        {
            // Html holds the template markup, and Tags is filled here by this method before
            // GetTagsParameters completes it.
            KLConsole htmlConsole = KLConsoleBusinessRules.GetHtmlConsole ( enumUserProfile );
            // Writing the template into an mshtml document lets the code below find elements by
            // tag name and id and insert table rows and cells.
            HTMLDocument htmlDoc = new HTMLDocumentClass ( );

            //Valida//Carrega o HTML
            object[] str = new object[1] { htmlConsole.Html };
            ((IHTMLDocument2)htmlDoc).write ( str );


            //Buscar as propriedades do OBROTRATag necessárias para execução (dataFormat, dataParameter, client
            //Busca as tags no OBROTRALabel e monta carrega as propriedades
            IHTMLElementCollection tagCollections = htmlDoc.getElementsByTagName ( "OBROTRATag" );
            // newTag.Tag holds the id of the cell that contains the OBROTRATag, and that id is
            // used later to find the cell again.
            KLConsoleTag newTag;
            // All tags are collected before any is replaced. Setting innerHTML in the second loop
            // removes the OBROTRATag elements, which would shift this indexed collection.
            for ( int j = 0; j < tagCollections.length; j++ )
            {
                newTag = new KLConsoleTag ( );
                HTMLUnknownElementClass tagCollection = (HTMLUnknownElementClass)tagCollections.item ( j, j );
                newTag.Tag = tagCollection.parentElement.id;

                XmlDocument xmlDoc = new XmlDocument ( );
                // The cell's inner markup must load as XML and contain at least one KSITAG
                // element. Otherwise LoadXml throws, or obrotraTags[0] is null and reading its
                // attributes fails.
                xmlDoc.LoadXml ( tagCollection.parentElement.innerHTML );
                XmlNodeList obrotraTags = xmlDoc.GetElementsByTagName ( "KSITAG" );
                int maxResults;
                // A missing or non-numeric maxresults attribute leaves MaxResults without a value,
                // and then the row loop below reads every row.
                if ( obrotraTags[0].Attributes["maxresults"] != null && int.TryParse ( obrotraTags[0].Attributes["maxresults"].Value , out maxResults ))
                {
                    newTag.MaxResults = maxResults;
                }

                // Each child of the KSITAG becomes one named query parameter and needs both value
                // and name attributes.
                foreach ( XmlNode param in obrotraTags[0].ChildNodes )
                {
                    string value;
                    // The literal value PROG means the real value comes from contextProps under
                    // the key in uniqueName. For example, a child with uniqueName idEntityLawyer
                    // gets the id passed to GetConsoleDocument.
                    if ( param.Attributes["value"].Value == "PROG")
                    {
                        value = EvaluateOBROTRAParam ( param.Attributes["uniqueName"].Value );
                    }
                    else
                        value = param.Attributes["value"].Value;

                    newTag.DataParameter.Add ( new KeyValuePair<string, string>(
                        param.Attributes["name"].Value,
                        value ));
                }

                // The tag is added to the console's Tags, and the second loop works through that
                // list.
                htmlConsole.Tags.Add ( newTag );
            }
            
            // After this call each tag's Format, Data and ClassName are read below, so they must
            // be filled by it.
            KLConsoleBusinessRules.GetTagsParameters ( htmlConsole );

            foreach ( KLConsoleTag tag in htmlConsole.Tags )
            {
                IHTMLElement htmlTag = htmlDoc.getElementById ( tag.Tag );

                //Substitui o OBROTRATag pelo format
                htmlTag.innerHTML = tag.Format;

                // The cell is cast as a table cell and its first child as a table. newTable is
                // null when Format leaves the cell empty.
                HTMLTable newTable = (HTMLTableClass)((HTMLTableCellClass)htmlTag).firstChild;
                // Column mapping is read only when the table begins with col elements. Without
                // them DataColumn stays empty and every data row gets no cells.
                if ( newTable != null && newTable.firstChild is HTMLTableColClass )
                {
                    XmlDocument xmlDocCol = new XmlDocument ( );
                    xmlDocCol.LoadXml ( tag.Format );
                    XmlNodeList xmlCols = xmlDocCol.GetElementsByTagName ( "col" );
                    foreach ( XmlNode xmlCol in xmlCols )
                    {
                        // Each col gives a position key and a column id that names a field in the
                        // query result. The DataColumn values drive which fields fill the cells.
                        tag.DataColumn.Add ( int.Parse ( xmlCol.Attributes["position"].Value ) , xmlCol.Attributes["id"].Value );
                    }
                }

                // A tag with a query fills its table with rows. A tag without one shows its
                // parameter values as plain text in the else branch.
                if ( tag.Data != null && !tag.Data.Equals ( string.Empty ) )
                {
                    HTMLTableRow newRow;
                    // The query in Data runs with the tag's DataParameter pairs, and using
                    // disposes the reader even if filling the rows throws.
                    using ( IDataReader dr = KLConsoleBusinessRules.GetDataBySql ( tag.Data , tag.DataParameter))
                    {
                        while ( dr.Read ( ) )
                        {
                            //tr
                            newRow = (HTMLTableRow)newTable.insertRow ( -1 );
                            // Every data row gets the tag's ClassName so the template's styles
                            // apply to it.
                            newRow.className = tag.ClassName;

                            foreach ( string fieldName in tag.DataColumn.Values )
                            {
                                //td
                                IHTMLElement newElement = (IHTMLElement)newRow.insertCell ( -1 );

                                #region Verifica DataType

                                // The cell text format is chosen by the provider's type name for
                                // the column. Each case ends in continue, which goes on to the
                                // next column and skips the GetString path below.
                                switch ( dr.GetDataTypeName ( dr.GetOrdinal ( fieldName ) ).ToUpper ( ) )
                                {
                                    case "DATETIME":
                                    case "SMALLDATETIME":
                                        // The helper yields null for a database null, so the date
                                        // cell is left empty instead of throwing.
                                        DateTime? dtValue = BusinessEntities.BaseBusinessRules.GetDRDateOrNull ( dr , fieldName );
                                        if ( dtValue.HasValue )
                                        {
                                            newElement.innerText = dtValue.Value.ToShortDateString ( );
                                        }
                                        continue;
                                    case "INT":
                                        if ( !dr.IsDBNull ( dr.GetOrdinal ( fieldName ) ) )
                                            newElement.innerText = dr.GetInt32 ( dr.GetOrdinal ( fieldName ) ).ToString ( ResourcesManager.CurrentCulture.NumberFormat );
                                        continue;
                                    case "DECIMAL":
                                    case "MONEY":
                                        if ( !dr.IsDBNull ( dr.GetOrdinal ( fieldName ) ) )
                                            newElement.innerText = dr.GetDecimal ( dr.GetOrdinal ( fieldName ) ).ToString ( "0.00" );
                                        continue;
                                }

                                #endregion Verifica DataType

                                // Any other type is read with GetString, which requires the column
                                // to really hold a string. A null leaves the cell empty.
                                if ( !dr.IsDBNull ( dr.GetOrdinal ( fieldName ) ) )
                                {
                                    newElement.innerText = dr.GetString ( dr.GetOrdinal ( fieldName ) );
                                }
                            }

                            if ( tag.MaxResults.HasValue )
                            {
                                // MaxResults counts down once per row read. For example, 3 stops
                                // after the third row. A value of 0 or less still lets one row
                                // through, since the check runs after that row is written.
                                if ( --tag.MaxResults <= 0 ) break;
                            }
                        }
                    }

                    // One more row with 100% height is appended after the data rows, even when the
                    // query returned none.
                    newRow = (HTMLTableRow)newTable.insertRow ( -1 );
                    newRow.height = "100%";
                }
                else
                {
                    //se data estiver vazio substitui os parámetros na cosnole (Ex:DateTimeNow)
                    foreach ( KeyValuePair<string, string> defaultParam in tag.DataParameter )
                    {
                        // Each parameter overwrites the cell text, so with several parameters only
                        // the last value remains visible.
                        htmlTag.innerText = defaultParam.Value;
                    }
                }
            }

            // The schedule is written into the same document before it is serialized, so the
            // template must contain an element with id schedule.
            htmlDoc = getSchedule ( htmlDoc );
            return htmlDoc.documentElement.outerHTML;
        }

        /// <summary>
        /// Writes appointments returned as XML into the schedule table. A date heading row is
        /// inserted whenever the start date changes from the previous node, and it is followed by a
        /// detail row for each appointment.
        /// </summary>
        private static HTMLDocument getSchedule ( HTMLDocument myDoc )
        {
            //Busca os próximos 5 dias
            XmlNode nodes = OutlookUtil.GetAppointmentsBetweenDates ( DateTime.Now , DateTime.Now.AddDays ( 5 ) , 7 );

            // The element with id schedule is cast as a table and receives new rows at its end.
            HTMLTable table = (HTMLTableClass)myDoc.getElementById ( "schedule" );
            // Holds the start date of the most recent heading. It is null before the first node,
            // so the first appointment always gets a heading.
            DateTime? dataForaDoPeriodo = null;
            foreach ( XmlNode node in nodes.ChildNodes )
            {
                //HTMLRowElement - Linha Detalhe
                HTMLTableRow newRow = (HTMLTableRow)table.insertRow ( -1 );
                IHTMLElement newElement;
                bool mesmaData = false;
                if ( dataForaDoPeriodo.HasValue )
                {
                    DateTime dt = DateTime.Parse ( node.Attributes["StartTime"].Value );
                    // Dates are compared by their short date strings, so two times on the same day
                    // count as the same date. For example, Monday 09:00 and Monday 14:00 share one
                    // heading, and Tuesday 10:00 starts a new one.
                    mesmaData = dt.ToShortDateString ( ).Equals ( dataForaDoPeriodo.Value.ToShortDateString ( ) );
                }
                if ( !mesmaData )
                {
                    dataForaDoPeriodo = DateTime.Parse ( node.Attributes["StartTime"].Value );
                    if ( dataForaDoPeriodo.Value.Date.Equals ( DateTime.Now.Date ) )
                    {
                        // The heading row is styled differently when its date is today.
                        newRow.className = "ScheduleToday";
                    }
                    else
                    {
                        newRow.className = "ScheduleDate";
                    }
                    //HTMLTableCell - Linha da Data
                    newElement = (IHTMLElement)newRow.insertCell ( -1 );
                    ((IHTMLTableCell)newElement).colSpan = 2;
                    if ( dataForaDoPeriodo.Value.Date.Equals ( DateTime.Now.Date ) )
                    {
                        // Today's heading uses a localized resource string with "hoje" as the
                        // fallback. Other days show the full weekday name from the current
                        // culture.
                        newElement.innerText = DBUtils.GetResourceString ( "scheduleToday" , "hoje" );
                    }
                    else
                    {
                        newElement.innerText = dataForaDoPeriodo.Value.ToString ( "dddd" );
                    }

                    // After a heading the detail row is a fresh row. The row inserted at the top
                    // of the loop then serves as the heading.
                    newRow = (HTMLTableRow)table.insertRow ( -1 );
                }

                // Detail rows always get this class, whether or not a heading was just inserted.
                newRow.className = "Arial01";

                // Cells appear in the order of the node's attributes. Only Subject and StartTime
                // add a cell, and other attributes are ignored.
                foreach ( XmlAttribute attribute in node.Attributes )
                {
                    switch ( attribute.Name )
                    {
                        case "Subject":
                            newElement = (IHTMLElement)newRow.insertCell ( -1 );
                            newElement.innerText = attribute.Value;
                            break;

                        case "StartTime":
                            // EndTime is read here instead of in its own case, so that the start
                            // and end share one cell.
                            DateTime dtStart = DateTime.Parse ( node.Attributes["StartTime"].Value );
                            DateTime dtEnd = DateTime.Parse ( node.Attributes["EndTime"].Value );

                            string timeStr = dtStart.ToShortTimeString ( ) + " - ";
                            // An appointment that ends on a later day shows "..." in place of an
                            // end time. For example, 23:00 to 01:00 the next day reads "23:00 -
                            // ...", while 09:00 to 10:00 reads "09:00 - 10:00".
                            if ( dtStart.Date != dtEnd.Date )
                            {
                                timeStr += "...";
                            }
                            else
                                timeStr += dtEnd.ToShortTimeString ( );

                            newElement = (IHTMLElement)newRow.insertCell ( -1 );
                            newElement.innerText = timeStr;
                            break;

                        default:
                            break;
                    }
                }
            }

            return myDoc;
        }

        /// <summary>
        /// Looks up key case-insensitively in contextProps. If no entry matches, Find returns a
        /// default pair, so the result is null and the parameter is passed with a null value.
        /// </summary>
        private static string EvaluateOBROTRAParam ( string key )
        {
            return contextProps.Find ( ret => ret.Key.ToUpper ( ) == key.ToUpper ( ) ).Value;
        }

        #region Log Atualizações
        /// <summary>
        /// Builds the folder history page. Fresh lists replace both static lists, so entries left
        /// by GetConsoleDocument, such as idEntityLawyer, are gone from here on.
        /// </summary>
        public static string GetFolderHistory ( int idKLFolder , string folderReference , string customerName )
        {
            contextProps = new List<KeyValuePair<string , string>> ( );
            // Because contextProps was just replaced, this lookup finds nothing and the id is
            // always added.
            KeyValuePair<string, string> kvp = contextProps.Find ( item => item.Key.ToUpper ( ) == "idKLFolder".ToUpper ( ) );
            if ( kvp.Key == null )
            {
                contextProps.Add ( new KeyValuePair<string , string> ( "idKLFolder" , idKLFolder.ToString ( ) ) );
            }

            // folderReference and customerName are element ids in the template, and
            // getFolderHistoryHtml writes these values into them as text.
            replaceProps = new List<KeyValuePair<string , string>> ( );
            KeyValuePair<string , string> kvp2 = replaceProps.Find ( item => item.Key.ToUpper ( ) == "folderReference".ToUpper ( ) );
            if ( kvp2.Key == null )
            {
                replaceProps.Add ( new KeyValuePair<string , string> ( "folderReference" , folderReference ) );
            }

            if ( replaceProps.Find ( item => item.Key.ToUpper ( ) == "customerName".ToUpper ( ) ).Key == null )
            {
                replaceProps.Add ( new KeyValuePair<string , string> ( "customerName" , customerName ) );
            }

            // Console id 2 selects the folder history template.
            return getFolderHistoryHtml ( 2 );
        }

        /// <summary>
        /// Builds the case history page in the same way as GetFolderHistory, but with the case id
        /// and reference and console id 3.
        /// </summary>
        public static string GetCaseHistory ( int idKLCase , string caseReference , string customerName )
        {
            // The lists are reset here too, so only idKLCase is available to PROG parameters.
            contextProps = new List<KeyValuePair<string , string>> ( );
            KeyValuePair<string , string> kvp = contextProps.Find ( item => item.Key.ToUpper ( ) == "idKLCase".ToUpper ( ) );
            if ( kvp.Key == null )
            {
                contextProps.Add ( new KeyValuePair<string , string> ( "idKLCase" , idKLCase.ToString ( ) ) );
            }

            replaceProps = new List<KeyValuePair<string , string>> ( );
            KeyValuePair<string , string> kvp2 = replaceProps.Find ( item => item.Key.ToUpper ( ) == "caseReference".ToUpper ( ) );
            if ( kvp2.Key == null )
            {
                replaceProps.Add ( new KeyValuePair<string , string> ( "caseReference" , caseReference ) );
            }

            if ( replaceProps.Find ( item => item.Key.ToUpper ( ) == "customerName".ToUpper ( ) ).Key == null )
            {
                replaceProps.Add ( new KeyValuePair<string , string> ( "customerName" , customerName ) );
            }

            return getFolderHistoryHtml ( 3 );
        }
        /// <summary>
        /// Follows the same tag collection and row filling as getConsoleHtml, then replaces
        /// elements named in replaceProps and localizes the title and every label. It adds no
        /// schedule and has no plain-text branch for tags without a query.
        /// </summary>
        private static string getFolderHistoryHtml ( int idConsole )
        {
            KLConsole htmlConsole = KLConsoleBusinessRules.GetHtmlConsole ( idConsole );
            HTMLDocument htmlDoc = new HTMLDocumentClass ( );

            //Valida//Carrega o HTML
            object[] str = new object[1] { htmlConsole.Html };
            ((IHTMLDocument2)htmlDoc).write ( str );


            //Buscar as propriedades do OBROTRATag necessárias para execução (dataFormat, dataParameter, client
            //Busca as tags no OBROTRALabel e monta carrega as propriedades
            IHTMLElementCollection tagCollections = htmlDoc.getElementsByTagName ( "OBROTRATag" );
            KLConsoleTag newTag;
            // As in getConsoleHtml, every tag is collected before any cell is rewritten.
            for ( int j = 0; j < tagCollections.length; j++ )
            {
                newTag = new KLConsoleTag ( );
                HTMLUnknownElementClass tagCollection = (HTMLUnknownElementClass)tagCollections.item ( j, j );
                newTag.Tag = tagCollection.parentElement.id;

                XmlDocument xmlDoc = new XmlDocument ( );
                xmlDoc.LoadXml ( tagCollection.parentElement.innerHTML );
                XmlNodeList obrotraTags = xmlDoc.GetElementsByTagName ( "KSITAG" );
                int maxResults;
                if ( obrotraTags[0].Attributes["maxresults"] != null && int.TryParse ( obrotraTags[0].Attributes["maxresults"].Value , out maxResults ) )
                {
                    newTag.MaxResults = maxResults;
                }

                foreach ( XmlNode param in obrotraTags[0].ChildNodes )
                {
                    string value;
                    if ( param.Attributes["value"].Value == "PROG" )
                    {
                        value = EvaluateOBROTRAParam ( param.Attributes["uniqueName"].Value );
                    }
                    else
                        value = param.Attributes["value"].Value;

                    newTag.DataParameter.Add ( new KeyValuePair<string , string> (
                        param.Attributes["name"].Value ,
                        value ) );
                }

                htmlConsole.Tags.Add ( newTag );
            }

            // This must run before the fill loop, which reads each tag's Format, Data and
            // ClassName.
            KLConsoleBusinessRules.GetTagsParameters ( htmlConsole );

            foreach ( KLConsoleTag tag in htmlConsole.Tags )
            {
                IHTMLElement htmlTag = htmlDoc.getElementById ( tag.Tag );

                //Substitui o OBROTRATag pelo format
                htmlTag.innerHTML = tag.Format;

                HTMLTable newTable = (HTMLTableClass)((HTMLTableCellClass)htmlTag).firstChild;
                if ( newTable != null && newTable.firstChild is HTMLTableColClass )
                {
                    XmlDocument xmlDocCol = new XmlDocument ( );
                    xmlDocCol.LoadXml ( tag.Format );
                    XmlNodeList xmlCols = xmlDocCol.GetElementsByTagName ( "col" );
                    foreach ( XmlNode xmlCol in xmlCols )
                    {
                        tag.DataColumn.Add ( int.Parse ( xmlCol.Attributes["position"].Value ) , xmlCol.Attributes["id"].Value );
                    }
                }

                if ( tag.Data != null && !tag.Data.Equals ( string.Empty ) )
                {
                    HTMLTableRow newRow;
                    using ( IDataReader dr = KLConsoleBusinessRules.GetDataBySql ( tag.Data , tag.DataParameter ) )
                    {
                        while ( dr.Read ( ) )
                        {
                            //tr
                            newRow = (HTMLTableRow)newTable.insertRow ( -1 );
                            newRow.className = tag.ClassName;

                            foreach ( string fieldName in tag.DataColumn.Values )
                            {
                                //td
                                IHTMLElement newElement = (IHTMLElement)newRow.insertCell ( -1 );

                                // Here the null check comes first, so a null value of any type
                                // leaves the cell empty and the type switch reads only non-null
                                // values.
                                if ( !dr.IsDBNull ( dr.GetOrdinal ( fieldName ) ) )
                                {
                                    #region Verifica DataType

                                    switch ( dr.GetDataTypeName ( dr.GetOrdinal ( fieldName ) ).ToUpper ( ) )
                                    {
                                        case "DATETIME":
                                        case "SMALLDATETIME":
                                            newElement.innerText = dr.GetDateTime ( dr.GetOrdinal ( fieldName ) ).ToShortDateString ( );
                                            continue;
                                        case "INT":
                                            newElement.innerText = dr.GetInt32 ( dr.GetOrdinal ( fieldName ) ).ToString ( ResourcesManager.CurrentCulture.NumberFormat );
                                            continue;
                                        case "DECIMAL":
                                        case "MONEY":
                                            newElement.innerText = dr.GetDecimal ( dr.GetOrdinal ( fieldName ) ).ToString ( "0.00" );
                                            continue;
                                    }

                                    #endregion Verifica DataType

                                    // RecordType values are shown through the resource string
                                    // "HTMLBuilder_" plus the value. Every other string field is
                                    // shown as read.
                                    switch ( fieldName )
                                    {
                                        case "RecordType":
                                            newElement.innerText = DBUtils.GetResourceString ( "HTMLBuilder_" + dr.GetString ( dr.GetOrdinal ( fieldName ) ) );
                                            break;
                                        default:
                                            newElement.innerText = dr.GetString ( dr.GetOrdinal ( fieldName ) );
                                            break;
                                    }
                                }
                            }

                            if ( tag.MaxResults.HasValue )
                            {
                                // This uses the same countdown as the console: the reader stops
                                // once MaxResults rows have been written, with at least one row
                                // written.
                                if ( --tag.MaxResults <= 0 ) break;
                            }
                        }
                    }

                    newRow = (HTMLTableRow)newTable.insertRow ( -1 );
                    newRow.height = "100%";
                }
            }

            //Substitui os elementos pelos valores dos parâmetros
            foreach ( KeyValuePair<string , string> param in replaceProps )
            {
                IHTMLElement myElement = htmlDoc.getElementById ( param.Key );
                myElement.innerText = param.Value;
            }

            //Substitui os labels para pegar o idioma customizado
            IHTMLElementCollection labelCollections = htmlDoc.getElementsByTagName ( "OBROTRALabel" );
            // The page title is localized under "HTMLBuilder_" plus the template title, and the
            // title itself is the fallback.
            htmlDoc.title = DBUtils.GetResourceString ( "HTMLBuilder_" + htmlDoc.title , htmlDoc.title );
            // The OBROTRALabel collection is live. Rewriting the parent's innerHTML drops the
            // label from it, so item 0 is always the next one and the loop ends when none are
            // left.
            while ( labelCollections.length > 0 )
            {
                HTMLUnknownElementClass labelCollection = (HTMLUnknownElementClass)labelCollections.item ( 0, 0 );
                // The label's parent markup, with the KSILABEL open and close markers stripped, is
                // appended to "HTMLBuilder_" to form the resource key. The resolved text then
                // replaces the parent's whole inner HTML.
                labelCollection.parentElement.innerHTML = DBUtils.GetResourceString ( "HTMLBuilder_" + labelCollection.parentElement.innerHTML.Replace ( "<KSILABEL>" , string.Empty ).Replace ( "</KSILABEL>" , string.Empty ) );
            }

            // Both history pages return the document's full outer HTML.
            return htmlDoc.documentElement.outerHTML;
        }

        #endregion Log Atualizações

    }
}
