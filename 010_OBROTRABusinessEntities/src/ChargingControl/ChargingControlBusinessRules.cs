/*
 * Reads, saves and deletes charging-control records together with their invoice lists through
 * ChargingControlDataAccess. Saving writes the main record first and then its invoices. Deleting
 * removes the invoices first and then the record. The list query returns two tables that are
 * linked by document ID.
 */
using System;
using System.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.ChargingControl;
using OBROTRA.DataAccess.ChargingControl;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.ChargingControl
{
    using ChargingControl = OBROTRA.BusinessObjects.ChargingControl.ChargingControl;

    public class ChargingControlBusinessRules : BaseBusinessRules
    {
        public static DataSet ChargingControlAllGet(string cultureKey, int idUser)
        {
            DataSet _ds = ChargingControlDataAccess.ChargingControlAllGet(cultureKey, idUser);
            // Links table 0 to table 1 on DocumentoID. Adding the relation also adds constraints,
            // so parent DocumentoID values must be unique and each child value must match a
            // parent, or Add throws.
            DataRelation relDocumento = new DataRelation("DR_DocumentoID", _ds.Tables[0].Columns["DocumentoID"], _ds.Tables[1].Columns["DocumentoID"]);
            _ds.Relations.Add(relDocumento);
            return _ds;
        }

        public static DataSet InvoiceAllGet(int idChargingControl)
        {
            return ChargingControlDataAccess.InvoiceAllGet(idChargingControl);
        }

        public static int ChargingControlAlertGet(int idChargingControl)
        {
            return ChargingControlDataAccess.ChargingControlAlertGet(idChargingControl);
        }

        /// <summary>
        /// When no record is found, this returns a new empty object rather than null, and invoices
        /// are loaded only for a found record.
        /// </summary>
        public static ChargingControl ChargingControlGet(int idChargingControl)
        {
            ChargingControl _chargingControl = new ChargingControl();
            ChargingControl tmp = ChargingControlDataAccess.ChargingControlGet(idChargingControl);
            if (tmp != null)
            {
                _chargingControl = tmp;
                _chargingControl.ChargingControlInvoice = ChargingControlDataAccess.ChargingControlInvoiceGet(_chargingControl.IDChargingControl);
            }

            return _chargingControl;
        }

        public static void ChargingControlInsert(ChargingControl chargingControl)
        {
            ChargingControlDataAccess.ChargingControlInsert(chargingControl);
            // Runs after the insert and uses whatever IDChargingControl the object holds at that
            // point. CreatedByUser is passed as the acting user on both insert and update.
            ChargingControlDataAccess.ChargingControlInvoiceSave(chargingControl.IDChargingControl, chargingControl.ChargingControlInvoice, Converter.ToInt(chargingControl.CreatedByUser));

        }

        public static void ChargingControlUpdate(ChargingControl chargingControl)
        {
            ChargingControlDataAccess.ChargingControlUpdate(chargingControl);
            ChargingControlDataAccess.ChargingControlInvoiceSave(chargingControl.IDChargingControl, chargingControl.ChargingControlInvoice, Converter.ToInt(chargingControl.CreatedByUser));
        }

        public static void ChargingControlDelete(ChargingControl chargingControl)
        {
            // Invoices go before the parent record in both delete overloads.
            ChargingControlDataAccess.ChargingControlInvoiceDelete(chargingControl.IDChargingControl);
            ChargingControlDataAccess.ChargingControlDelete(chargingControl);
        }

        public static void ChargingControlDelete(int idChargingControl)
        {
            ChargingControlDataAccess.ChargingControlInvoiceDelete(idChargingControl);
            ChargingControlDataAccess.ChargingControlDelete(idChargingControl);
        }
    }
}
