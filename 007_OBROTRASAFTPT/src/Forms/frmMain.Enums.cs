/*
 * Nested enumerations of the main wizard form, covering extract kinds, schema versions, wizard
 * error codes and wizard task steps, each with explicit integer values.
 */
namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : OBROTRA.Windows.Forms.FormWizardBase
    {
        /// <summary>
        /// Program.Main turns its fourth command-line argument into this type with a
        /// case-insensitive Enum.Parse, so renaming a member changes which arguments are accepted.
        /// The default argument "Integral" maps to 2, and numeric strings such as "3" also parse.
        /// </summary>
        public enum EnumExtractType
        {
            None = 0,
            Periodic = 1,
            Integral = 2,
            Any=3,
            MovementGoods=4,
            MovementGoodsResult=5,
            Inventory=6,
            PermanentInventory=7
        }

        private enum EnumSchemaVersion
        {
            SAFT0100 = 0,
            SAFT0101 = 1,
            SAFT0102 = 2,
            SAFT0103 = 3
        }

        private enum EnumWizardErro
        {
            ConnectBD = 1,
            LoadCompany = 2,
            ConnectCompany = 3,
            CreateFile = 4,
            ValidLicence = 5
        }

        private enum EnumWizardTaskType
        {
            None = 0,
            CreateTmpFile = 1,
            GetDBData = 2,
            AppendDBData = 3,
            BuildXMLData = 4,
            CreateFinalFile = 5,
            ValidateXML = 6,
            CopiarFinalFile = 7,
            RemoveTmpFiles = 8,
            PrepareDBData = 9,
            UpdateDBData = 10
        }
    }
}
