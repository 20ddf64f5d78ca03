/*
 * Keeps three header search controls (customer, folder and case) in step. PerformSearch takes the
 * control that changed, refilters and reloads the others through FilterClear, FilterAddField and
 * LoadCache, and writes the chosen IDs and reference strings into the shared BaseContext. A static
 * guard makes a call that arrives while another is running return at once, and a finally block
 * clears it. When a parent control's uChkKeep box is checked, its ID is copied into the child's
 * ParentFieldKeyName and ParentFieldKeyValue; otherwise those are emptied. Any exception is logged
 * and swallowed, so the context can be left partly updated.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.UserControls;
using OBROTRA.BusinessEntities.Folder;
using OBROTRA.BusinessEntities.Case;

namespace OBROTRA.Windows.Classes
{
    public class SearchManager
    {

        /// <summary>
        /// Static, so one guard is shared by every caller in the process; null means no search is
        /// running, otherwise it holds the subject being handled.
        /// </summary>
        private static EnumSearchSubject? currentSearch = null;

        /// <summary>
        /// Executa as pesquisas do tipo drill down dos 3 componentes do cabeçalho
        /// este método verifica a triade do componente selecionado para repovoar os componentes.
        /// </summary>
        public static void PerformSearch(EnumSearchSubject enumSearchSubject, ctrlGenericSearch ctrlSearchCustomer, ctrlGenericSearch ctrlSearchDossier, ctrlGenericSearch ctrlSearchCase, BaseContext myContext)
        {
            //evita recursividade..
            if (currentSearch != null)
                return;

            // Set before any control is touched, so a PerformSearch call reached from the reloads
            // and selections below ends at the early return.
            currentSearch = enumSearchSubject;
            try
            {
                // Each branch starts from the control named by enumSearchSubject and cascades to
                // the others; a subject not listed here changes no IDs and only refreshes the
                // customer name.
                switch (enumSearchSubject)
                {
                    case EnumSearchSubject.CUSTOMER:
                        // When the customer key is empty or not a positive integer the children
                        // are left alone, but the keep handling after this block still runs.
                        if (!String.IsNullOrEmpty(ctrlSearchCustomer.FieldKeyValue))
                        {
                            int iCustomerID;
                            if (int.TryParse(ctrlSearchCustomer.FieldKeyValue, out iCustomerID) && iCustomerID > 0)
                            {
                                myContext.iCustomerID = iCustomerID;

                                // The folder list is rebuilt from scratch: the filter is cleared,
                                // restricted to entities that are customers and to the chosen
                                // customer key, then reloaded.
                                ctrlSearchDossier.FilterClear();
                                ctrlSearchDossier.FilterAddField("IDEntityIsCustomer", "true", EnumFilterComparisionOperator.IGUAL, false, EnumOBROTRADataType.Inteiro);
                                ctrlSearchDossier.FilterAddField(ctrlSearchCustomer.FieldKeyName, ctrlSearchCustomer.FieldKeyValue);
                                ctrlSearchDossier.LoadCache();
                                
                                // After the reload the folder control may hold a selected key;
                                // only a parseable one is copied into iFolderID, otherwise the
                                // previous value stays.
                                if (! String.IsNullOrEmpty(ctrlSearchDossier.FieldKeyValue))
                                {
                                    int iFolderID;
                                    if (int.TryParse(ctrlSearchDossier.FieldKeyValue, out iFolderID))
                                    {
                                        myContext.iFolderID = iFolderID;
                                    }
                                }

                                // The case control is optional, so a header with only customer and
                                // folder still works.
                                if ( ctrlSearchCase != null )
                                {
                                    if (String.IsNullOrEmpty(ctrlSearchDossier.FieldKeyValue))
                                    {
                                        ctrlSearchCase.Reset(); // Se for Vazio, carrega todos os pedidos do cliente.
                                    }
                                    else
                                    {
                                        ctrlSearchCase.FilterClear();
                                    }

                                    // Runs after either branch above, so cases are filtered by
                                    // whatever folder key the folder control now holds.
                                    ctrlSearchCase.FilterAddField(ctrlSearchDossier.FieldKeyName, ctrlSearchDossier.FieldKeyValue);
                                    ctrlSearchCase.LoadCache();

                                    // As with the folder, iCaseID changes only when the reloaded
                                    // case control holds a parseable key.
                                    if (!String.IsNullOrEmpty(ctrlSearchCase.FieldKeyValue))
                                    {
                                        int iCaseID;
                                        if (int.TryParse(ctrlSearchCase.FieldKeyValue, out iCaseID))
                                        {
                                            myContext.iCaseID = iCaseID;
                                        }
                                    }
                                }
                            }
                        }

                        // Only with a positive customer key and the customer's keep box checked do
                        // both children take the customer as parent filter, e.g. key "42" gives
                        // ParentFieldKeyName "IDEntity" and ParentFieldKeyValue "42" on the folder
                        // and case controls.
                        int iTempCustomerID;
                        if (    int.TryParse(ctrlSearchCustomer.FieldKeyValue, out iTempCustomerID) && iTempCustomerID > 0  
                            &&  ctrlSearchCustomer.uChkKeep.Checked)
                        {
                            ctrlSearchDossier.ParentFieldKeyName = "IDEntity"; 
                            ctrlSearchDossier.ParentFieldKeyValue = myContext.iCustomerID.ToString();
                                
                            if (ctrlSearchCase != null)
                            {
                                ctrlSearchCase.ParentFieldKeyName = "IDEntity";
                                ctrlSearchCase.ParentFieldKeyValue = myContext.iCustomerID.ToString();
                            }

                            // Unchecking the folder's keep box means a later FOLDER search does
                            // not copy the folder ID into the case control's parent filter.
                            ctrlSearchDossier.uChkKeep.Checked = false;

                        }
                        else //se não tiver keep dos filhos, limpa os campo pais.
                        {
                            // These values persist on the controls between searches, so they must
                            // be emptied here or the children stay tied to an earlier customer.
                            ctrlSearchDossier.ParentFieldKeyName = string.Empty;
                            ctrlSearchDossier.ParentFieldKeyValue = string.Empty;

                            if (ctrlSearchCase != null)
                            {
                                ctrlSearchCase.ParentFieldKeyName = string.Empty;
                                ctrlSearchCase.ParentFieldKeyValue = string.Empty;
                            }
                        }


                        break;

                    case EnumSearchSubject.FOLDER:
                        if (!String.IsNullOrEmpty(ctrlSearchDossier.FieldKeyValue))
                        {
                            int iFolderID;
                            if(int.TryParse(ctrlSearchDossier.FieldKeyValue, out iFolderID)  && iFolderID > 0)
                            {
                                // A new folder invalidates the selected case, so iCaseID is reset
                                // to 0 until the case branch sets it again.
                                myContext.iFolderID = iFolderID;
                                myContext.iCaseID = 0;

                                // The folder combo's data source is taken as a DataView; the
                                // lookup only runs when its table carries both the folder and
                                // entity columns.
                                DataView dv = (DataView)ctrlSearchDossier.cboResults.DataSource;
                                if ( dv.Table.Columns.Contains("IDKLFolder") && dv.Table.Columns.Contains("IDEntity") )
                                {
                                    // The key is spliced into a DataTable.Select expression, e.g.
                                    // key "17" gives "IDKLFolder = 17", and the first matching row
                                    // is used below.
                                    DataRow[] rows = dv.Table.Select("IDKLFolder = " + ctrlSearchDossier.FieldKeyValue);

                                    ctrlSearchDossier.FilterClear();

                                    // verifica se existe solicit.... se sim, o cliente eh do processar.
                                    bool bEntidade = rows[0]["IDEntity"] != null && rows[0]["IDEntity"] is int && Convert.ToInt32(rows[0]["IDEntity"]) > 0;
                                    
                                    if ( ctrlSearchCustomer != null) //pode ser null quando filha solicitacoes pastas.
                                    {
                                        // bEntidade is true only when the IDEntity cell holds a
                                        // boxed int above zero; DBNull or a value of another
                                        // numeric type leaves the customer untouched.
                                        if (bEntidade)
                                        {
                                            // SelectItemIfExists reports whether the item was
                                            // present; when the folder's entity is missing from
                                            // the customer list, that list is reloaded filtered by
                                            // the folder key and the selection tried once more.
                                            if (!ctrlSearchCustomer.SelectItemIfExists(int.Parse(rows[0]["IDEntity"].ToString())))
                                            {
                                                ctrlSearchCustomer.FilterClear();
                                                ctrlSearchCustomer.FilterAddField(ctrlSearchDossier.FieldKeyName, ctrlSearchDossier.FieldKeyValue);
                                                ctrlSearchCustomer.LoadCache();
                                                ctrlSearchCustomer.SelectItemIfExists(int.Parse(rows[0]["IDEntity"].ToString()));
                                            }
                                            // iCustomerID is taken from the folder row even if the
                                            // second selection attempt also fails.
                                            myContext.iCustomerID = int.Parse(rows[0]["IDEntity"].ToString());
                                        }
                                    }

                                    // The folder control's parent filter follows the customer only
                                    // while the customer keep box is checked; iCustomerID may come
                                    // from this folder row or from an earlier search.
                                    if ( myContext.iCustomerID > 0 && ctrlSearchCustomer != null && ctrlSearchCustomer.uChkKeep.Checked )
                                    {
                                        ctrlSearchDossier.ParentFieldKeyName = "IDEntity";
                                        ctrlSearchDossier.ParentFieldKeyValue = myContext.iCustomerID.ToString();
                                    }
                                    else
                                    {
                                        ctrlSearchDossier.ParentFieldKeyName = string.Empty;
                                        ctrlSearchDossier.ParentFieldKeyValue = string.Empty;
                                    }
                                }

                                // Cases are reloaded for the new folder; with the folder's keep
                                // box checked the folder ID also becomes the case control's parent
                                // filter.
                                if ( ctrlSearchCase != null )
                                {
                                    ctrlSearchCase.FilterClear();
                                    ctrlSearchCase.FilterAddField(ctrlSearchDossier.FieldKeyName, ctrlSearchDossier.FieldKeyValue);
                                    ctrlSearchCase.LoadCache();

                                    if ( ctrlSearchDossier.uChkKeep.Checked )
                                    {
                                        ctrlSearchCase.ParentFieldKeyName = "IDKLFolder";
                                        ctrlSearchCase.ParentFieldKeyValue = myContext.iFolderID.ToString();
                                    }
                                }

                                // The folder reference is fetched by ID into the context each time
                                // a positive folder is chosen.
                                myContext.sFolderReference = FolderBusinessRules.GetFolderReferenceByID(myContext.iFolderID);
                            }
                        }

                        int iTempDossierID;
                        // Order of precedence for the case parent filter: a positive, kept folder
                        // wins ("IDKLFolder"), else a positive, kept customer ("IDEntity"), else
                        // both are cleared; e.g. folder "17" kept sets "IDKLFolder" and "17".
                        if ( int.TryParse(ctrlSearchDossier.FieldKeyValue, out iTempDossierID) && iTempDossierID > 0 && ctrlSearchDossier.uChkKeep.Checked)
                        {
                            ctrlSearchCase.ParentFieldKeyName = "IDKLFolder";
                            ctrlSearchCase.ParentFieldKeyValue = myContext.iFolderID.ToString();
                        }
                        else if ( ctrlSearchCustomer != null && int.TryParse(ctrlSearchCustomer.FieldKeyValue, out iTempDossierID) && iTempDossierID > 0 && ctrlSearchCustomer.uChkKeep.Checked)
                        {
                            ctrlSearchCase.ParentFieldKeyName = "IDEntity";
                            ctrlSearchCase.ParentFieldKeyValue = myContext.iCustomerID.ToString();
                        }
                        else //se não tiver keep dos filhos, limpa os campo pais.
                        {
                            ctrlSearchCase.ParentFieldKeyName = string.Empty;
                            ctrlSearchCase.ParentFieldKeyValue = string.Empty;
                        }

                        break;

                    case EnumSearchSubject.CASE:

                        // The case control may be null, in which case this branch does nothing.
                        if ( ctrlSearchCase != null && !String.IsNullOrEmpty(ctrlSearchCase.FieldKeyValue))
                        {
                            int iCaseID;
                            if ( int.TryParse(ctrlSearchCase.FieldKeyValue, out iCaseID) && iCaseID > 0)
                            {
                                //Get the row of the current grid.
                                DataView dv = (DataView)ctrlSearchCase.cboResults.DataSource;
                                // The case table must carry both the case and folder columns; the
                                // first row matching the selected case key is read, as in the
                                // folder branch.
                                if ( dv.Table.Columns.Contains("IDKLCase") && dv.Table.Columns.Contains("IDKLFolder") )
                                {
                                    DataRow[] rows                  = dv.Table.Select("IDKLCase = " + ctrlSearchCase.FieldKeyValue);
                                    // Like bEntidade, this is true only for a boxed int folder ID
                                    // above zero.
                                    bool      bDependentFolderExists= rows[0]["IDKLFolder"] != null && rows[0]["IDKLFolder"] is int && Convert.ToInt32(rows[0]["IDKLFolder"]) > 0;

                                    if ( ctrlSearchDossier != null)
                                    {
                                        if (bDependentFolderExists)
                                        {
                                            // The folder list is narrowed to the case's folder and
                                            // that folder selected, lining the folder control up
                                            // with the case.
                                            ctrlSearchDossier.FilterClear();
                                            ctrlSearchDossier.FilterAddField(ctrlSearchDossier.FieldKeyName, rows[0]["IDKLFolder"].ToString());
                                            ctrlSearchDossier.LoadCache();

                                            ctrlSearchDossier.SelectItemIfExists(int.Parse(rows[0]["IDKLFolder"].ToString()));

                                            // The guard is lifted so PerformSearch calls made
                                            // while the folder and customer are re-selected run
                                            // instead of returning early; it is put back before
                                            // the case itself is re-selected.
                                            currentSearch = null;

                                            // Customers are looked up only when both the folder
                                            // and case combos have a positive selected value.
                                            if ( ctrlSearchDossier.cboResults.SelectedValue.ToInt() > 0 && ctrlSearchCase.cboResults.SelectedValue.ToInt() > 0 )
                                            {
                                                // The first table of the result lists the entities
                                                // linked to the case; only its first row is used to
                                                // choose a replacement customer.
                                                DataSet dsCustomers = CaseBusinessRules.GetCaseCustomers((int?)ctrlSearchDossier.cboResults.SelectedValue, (int)ctrlSearchCase.cboResults.SelectedValue, 0, false);
                                                if ( dsCustomers.Tables.Count > 0 && dsCustomers.Tables[0].Rows.Count > 0 )
                                                {

                                                    if ( ctrlSearchCustomer.cboResults.SelectedValue.ToInt() > 0 )
                                                    {
                                                        // If the selected customer is not among the case's
                                                        // customers, the customer list is narrowed to the
                                                        // first case customer, that one is selected, and the
                                                        // folder is selected again by its ID.
                                                        if ( dsCustomers.Tables[0].Rows.Cast<DataRow>().ToList().Exists(r => r["IDEntity"].ToInt() == ctrlSearchCustomer.cboResults.SelectedValue.ToInt()) == false )
                                                        {
                                                            ctrlSearchCustomer.FilterClear();
                                                            ctrlSearchCustomer.FilterAddField(ctrlSearchCustomer.FieldKeyName, dsCustomers.Tables[0].Rows[0]["IDEntity"].ToString());
                                                            ctrlSearchCustomer.LoadCache();
                                                            ctrlSearchCustomer.SelectItemIfExists(dsCustomers.Tables[0].Rows[0]["IDEntity"].ToInt());

                                                            ctrlSearchDossier.SelectItemIfExists(rows[0]["IDKLFolder"].ToInt());

                                                            currentSearch = null;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With no customer selected, the first case customer
                                                        // is loaded and selected in the same way.
                                                        ctrlSearchCustomer.FilterClear();
                                                        ctrlSearchCustomer.FilterAddField(ctrlSearchCustomer.FieldKeyName, dsCustomers.Tables[0].Rows[0]["IDEntity"].ToStr());
                                                        ctrlSearchCustomer.LoadCache();
                                                        ctrlSearchCustomer.SelectItemIfExists(dsCustomers.Tables[0].Rows[0]["IDEntity"].ToInt());

                                                        ctrlSearchDossier.SelectItemIfExists(rows[0]["IDKLFolder"].ToInt());

                                                        currentSearch = null;

                                                    }
                                                }

                                            }

                                            // Restores the guard, so a PerformSearch call made
                                            // while re-selecting the case returns early again.
                                            currentSearch = EnumSearchSubject.CASE;

                                            ctrlSearchCase.SelectItemIfExists(int.Parse(rows[0]["IDKLCase"].ToString()));
                                        }
                                    }
                                }
                            }

                            // As in the folder branch, the case keeps the folder as parent filter
                            // only when iFolderID is positive and the folder keep box is checked.
                            if ( myContext.iFolderID > 0 && ctrlSearchDossier != null && ctrlSearchDossier.uChkKeep.Checked )
                            {
                                ctrlSearchCase.ParentFieldKeyName = "IDKLFolder";
                                ctrlSearchCase.ParentFieldKeyValue = myContext.iFolderID.ToString();
                            }
                            else
                            {
                                ctrlSearchCase.ParentFieldKeyName = string.Empty;
                                ctrlSearchCase.ParentFieldKeyValue = string.Empty;
                            }

                            // The case key is read as it stands after the re-selections; an empty
                            // key stores -1, which is then passed to GetCaseReferenceByID, and a
                            // non-numeric one throws into the log handler.
                            if (!String.IsNullOrEmpty(ctrlSearchCase.FieldKeyValue))
                            {
                                myContext.iCaseID = int.Parse(ctrlSearchCase.FieldKeyValue);
                            }
                            else
                            {
                                myContext.iCaseID = -1;
                            }                            
                            myContext.sCaseReference = CaseBusinessRules.GetCaseReferenceByID(myContext.iCaseID);
                        }

                        break;
                }

                // Runs after every branch, so the customer name is refreshed even when no ID
                // changed.
                myContext.sCustomerName = ctrlSearchCustomer.cboResults.Text;
            }
            catch (Exception ex)
            {
                // The caller gets no exception, and the context keeps whatever was set before the
                // failure.
                OBROTRA.Util.Logger.append("Erro nas pesquisas: " + ex.Message, OBROTRA.Util.Logger.ALL);
            }
            finally
            {
                // Clears the guard on every exit path, including after an exception, so the next
                // search is not blocked.
                currentSearch = null;
            }
        }
    }
}
