using System;
using System.Text;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Entidades
{
    /// <summary>
    /// Postal address of an entity. bDeleted and bUpdated mark changes still waiting to be saved.
    /// </summary>
    public class Address
    {
        #region Constructor

        /// <summary>
        /// Inicializa o endereço.
        /// IDEntityAddress = -1
        /// bDeleted = false;
        /// bUpdated = false;
        /// </summary>
        public Address()
        {
            bDeleted = false;
            bUpdated = false;
            // -1 means the address has not been saved yet.
            iIDEntityAddress = -1;
        }

        #endregion

        #region Properties

        public Int32 iIDEntityAddress { get; set; }
        public Int32 iIDEntity { get; set; }
        public string sAddress { get; set; }
        public string sLocal { get; set; }
        public string sPostalCode { get; set; }
        public string sPostalCodeLocal { get; set; }
        public Int32 iIDEntityAddressType { get; set; }
        public string sEntityAddressType { get; set; }
        public bool bDeleted { get; set; }
        public bool bUpdated { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Obtém o endereço no formato, uma parte por linha:
        /// [Morada]
        /// [Local]
        /// [CodPostal] [Local Cod Postal]
        /// </summary>
        /// <returns>
        /// Devolve o endereço no formato, uma parte por linha:
        /// [Morada]
        /// [Local]
        /// [CodPostal] [Local Cod Postal]
        /// </returns>
        public string GetCompleteAddress()
        {
            // Null parts are skipped. Empty strings are still appended, and the final Trim removes
            // the blank lines they leave at the start or end. For example, sAddress = "Rua A",
            // sLocal = null, sPostalCode = "1000", sPostalCodeLocal = "Lisboa" gives "Rua A"
            // followed by a line break and then "1000 Lisboa".
            System.Text.StringBuilder address = new System.Text.StringBuilder();
            if (sAddress != null)
            {
                address.AppendLine(sAddress);
            }
            if (sLocal != null)
            {
                address.AppendLine(sLocal);
            }
            if (sPostalCode != null)
            {
                if (sPostalCodeLocal != null)
                {
                    address.Append(sPostalCode);
                    address.Append(" ");
                    address.AppendLine(sPostalCodeLocal);
                }
                else
                {
                    address.AppendLine(sPostalCode);
                }
            }

            return address.ToString().Trim();
        }

        /// <summary>
        /// Obtém uma key representativa
        /// </summary>
        /// <returns>Devolve uma key representativa</returns>
        public string GetKey()
        {
            System.Text.StringBuilder key = new System.Text.StringBuilder();
            // The key is built as type id;type name, for example 2;Casa. Two addresses of the same
            // type produce the same key.
            key.Append(iIDEntityAddressType);
            key.Append(";");
            key.Append(sEntityAddressType);

            return key.ToString();
        }

        /// <summary>
        /// Apaga a informação do endereço
        /// </summary>
        public void ResetAddress()
        {
            // Fields are set to empty strings, not null, so GetCompleteAddress returns an empty
            // string afterwards.
            this.sAddress = string.Empty;
            this.sLocal = string.Empty;
            this.sPostalCode = string.Empty;
            this.sPostalCodeLocal = string.Empty;
        }

        #endregion
    }
}
