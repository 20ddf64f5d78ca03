/*
 * Builds objSPSField objects from every row returned by KSISPSNewFieldDataAccess.GetAllNewFields,
 * using the GetDR helpers inherited from BaseBusinessRules. Column names come from
 * objSPSField.PropNames member names through ToString, so renaming a PropNames member changes the
 * column that is looked up. DisplayName is resolved through ResourcesManager after the row's Name
 * has been read.
 */
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Folder;
using System.Data;
using OBROTRA.DataAccess.Folder;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Folder
{
    public class KSISPSNewFieldBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Returns an empty list when no rows come back; the using block disposes the reader.
        /// </summary>
        public static List<objSPSField> GetAllNewFields()
        {
            List<objSPSField> result = new List<objSPSField>();
            using (IDataReader recordset = KSISPSNewFieldDataAccess.GetAllNewFields())
            {
                while (recordset.Read())
                {
                    objSPSField obj = new objSPSField();
                    obj.IDSPSNewFields = GetDRInt32(recordset, objSPSField.PropNames.IDSPSNewFields.ToString());
                    obj.AddToDefaultView = GetDRBoolean(recordset, objSPSField.PropNames.AddToDefaultView.ToString());
                    obj.CreateDate = GetDRDate(recordset, objSPSField.PropNames.CreateDate.ToString());
                    obj.Description = GetDRString(recordset, objSPSField.PropNames.Description.ToString());
                    obj.Hidden = GetDRBoolean(recordset, objSPSField.PropNames.Hidden.ToString());
                    obj.MaxLength = GetDRInt32(recordset, objSPSField.PropNames.MaxLength.ToString());
                    obj.Name = GetDRString(recordset, objSPSField.PropNames.Name.ToString());
                    obj.ReadOnlyField = GetDRBoolean(recordset, objSPSField.PropNames.ReadOnlyField.ToString());
                    obj.Required = GetDRBoolean(recordset,objSPSField.PropNames.Required.ToString());
                    obj.ShowInEditForm = GetDRBoolean(recordset, objSPSField.PropNames.ShowInEditForm.ToString());
                    obj.SPFieldType = GetDRString(recordset, objSPSField.PropNames.SPFieldType.ToString());
                    // The resource key is "SPSField_" plus the Name read above, so Name must be
                    // set first; for a Name of "Code" the key is "SPSField_Code". The stored
                    // DisplayName column is passed as the second argument.
                    obj.DisplayName = OBROTRA.Util.ResourcesManager.Instance.GetLawfirmString("SPSField_" + obj.Name, GetDRString(recordset, objSPSField.PropNames.DisplayName.ToString()));
                    result.Add(obj);
                }
            }
            return result;
        }
    }
}
