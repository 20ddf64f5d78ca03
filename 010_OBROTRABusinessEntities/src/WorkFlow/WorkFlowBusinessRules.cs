/*
 * Serves workflow lookups and saves through static methods that forward to WorkFlowDataAccess.
 * DataSet results are returned as they come or after DBUtils.DSTranslate. Reader results are
 * mapped row by row into objects through the inherited GetDR* helpers, with column names taken
 * from each type's PropNames enum. Every reader sits in a using block, so it is disposed even when
 * mapping throws. No state is kept between calls, and two methods instead fill an object that the
 * caller passes by ref.
 */
namespace OBROTRA.BusinessEntities.WorkFlow
{
	using System;
	using System.Collections.Generic;
    using System.Data;

    using OBROTRA.Util;
    using OBROTRA.Util.Enums;
    using OBROTRA.BusinessObjects;
    using OBROTRA.BusinessObjects.WorkFlow;
    using OBROTRA.BusinessEntities;
    using OBROTRA.DataAccess;
    using OBROTRA.DataAccess.WorkFlow;

	/// <summary>
	/// Every member is static, and GetDR* and SQLExecuteDataSet are called unqualified, so they
	/// come from the base class.
	/// </summary>
	public class WorkFlowBusinessRules : OBROTRA.BusinessEntities.BaseBusinessRules
	{
		#region Public Methods
        public static DataSet GetAllStatusByIDWClass(int IDWClass)
        {
            return WorkFlowDataAccess.GetAllStatusByIDWClass(IDWClass);
        }

        /// <summary>
        /// The list is created inside the using block, so a query with no rows gives an empty list
        /// rather than null, and each row read adds one status object.
        /// </summary>
        public static List<objWObjectStatusType> GetAllStatusByIDWClassList(int IDWClass)
        {
            List<objWObjectStatusType> oWObjectStatusTypeList = null;
            using (IDataReader dr = WorkFlowDataAccess.GetAllStatusByIDWClassDR(IDWClass))
            {
                oWObjectStatusTypeList = new List<objWObjectStatusType>();

                while (dr.Read())
                {
                    objWObjectStatusType oWObjectStatusType = new objWObjectStatusType();
                    oWObjectStatusType.IDWObjectStatusType = GetDRInt32(dr, objWObjectStatusType.PropNames.IDWObjectStatusType.ToString());
                    oWObjectStatusType.IDWObjectType = GetDRInt32(dr, objWObjectStatusType.PropNames.IDWObjectType.ToString());
                    oWObjectStatusType.StatusType = GetDRString(dr, objWObjectStatusType.PropNames.StatusType.ToString());
                    oWObjectStatusType.IsDefault = GetDRBoolean(dr, objWObjectStatusType.PropNames.IsDefault.ToString());
                    oWObjectStatusType.ReasonRequired = GetDRBoolean(dr, objWObjectStatusType.PropNames.ReasonRequired.ToString());

                    oWObjectStatusTypeList.Add(oWObjectStatusType);
                }
            }
            return oWObjectStatusTypeList;
        }


        /// <summary>
        /// The data layer's result passes through DBUtils.DSTranslate with the table name
        /// WObjectStatusType and the columns Key and StatusType before it is returned.
        /// </summary>
        public static DataSet GetAllStatusByIDWObjectType(int IDWObjectStatus)
        {
            return DBUtils.DSTranslate(WorkFlowDataAccess.GetAllStatusByIDWObjectType(IDWObjectStatus), "WObjectStatusType", "Key", "StatusType");
        }

        public static DataSet GetAllWObjectType()
        {
            return WorkFlowDataAccess.GetAllWObjectType();
        }

        public static DataSet GetAllWObjectType(EnumWClass wClass)
        {
            return WorkFlowDataAccess.GetAllWObjectType(wClass);
        }

        /// <summary>
        /// Only the first row is read, and -1 is returned when the query yields none, so callers
        /// must treat -1 as not found.
        /// </summary>
        public static int GetIDWObjectType(int iWClass, int iAttributeValue)
        {
            int iIDWObjectType = -1;
            using (IDataReader dr = WorkFlowDataAccess.GetObjectType(iWClass, iAttributeValue))
            {   
                if (dr.Read())
                {
                    iIDWObjectType = GetDRInt32(dr, objWObjectType.PropNames.IDWObjectType.ToString());
                }
            }
            return iIDWObjectType;
        }

        /// <summary>
        /// This returns null when the reader has no row. IDWClass is set from the enum argument
        /// rather than from a column, and the other three fields are read by literal column names.
        /// </summary>
        public static objWClass GetClassAttributeName(EnumWClass wClass)
        {
                objWClass oWClass = null;
                using (IDataReader dr = WorkFlowDataAccess.GetClassAttribute(wClass))
                {
                    if (dr.Read())
                    {
                        oWClass = new objWClass();
                        oWClass.IDWClass = ((int)wClass);
                        oWClass.AttributeTable = GetDRString(dr, "AttributeTable");
                        oWClass.AttributeNameID = GetDRString(dr, "AttributeNameID");
                        oWClass.AttributeDescription = GetDRString(dr, "AttributeDescription");
                    }
                }
            return oWClass;
        }

        /// <summary>
        /// The given SQL text is executed as is on the EnumConnection.DBApplication connection, and
        /// the result is then passed to DSTranslate with KLCaseType, Key and Type.
        /// </summary>
        public static DataSet GetAllAttributeValues(string sSQLSelect)
        {
            return DBUtils.DSTranslate(SQLExecuteDataSet(sSQLSelect, EnumConnection.DBApplication), "KLCaseType", "Key", "Type");
        }


        public static DataSet GetStatusByObjectType(int idWObjectType)
        {
            return WorkFlowDataAccess.GetStatusByObjectType(idWObjectType);
        }


        /// <summary>
        /// Each row overwrites IDWObject, so with several rows the last one wins, and with no rows
        /// the object keeps the IDWObject it came in with.
        /// </summary>
        public static void GetWObjectByRegister(ref WObject oWObject)
        {
            using (IDataReader dr = WorkFlowDataAccess.GetWObjectByRegister(oWObject))
            {
                while (dr.Read())
                {
                    oWObject.IDWObject = GetDRInt32(dr, WObject.PropNames.IDWObject.ToString());
                }
              
            }
        }

        /// <summary>
        /// This appends to oWObjectType.ListWObjectStatusType and ListWRule without clearing them,
        /// so both lists must already exist, and a second call on the same object adds duplicates.
        /// </summary>
        public static void GetStatusTypeAndRulesByObjectType(ref objWObjectType oWObjectType)
        {
            using (IDataReader dr = WorkFlowDataAccess.GetStatusByObjectTypeDR(oWObjectType))
            {
                //01 - Stasus Existentes
                while (dr.Read())
                {
                    objWObjectStatusType oWObjectStatusType = new objWObjectStatusType();
                    oWObjectStatusType.IDWObjectStatusType = GetDRInt32(dr, objWObjectStatusType.PropNames.IDWObjectStatusType.ToString());
                    oWObjectStatusType.IDWObjectType = GetDRInt32(dr, objWObjectStatusType.PropNames.IDWObjectType.ToString());
                    // The text is looked up as a resource under WObjectStatusType_StatusType_ plus
                    // the KeyRes column, for example WObjectStatusType_StatusType_Open when KeyRes
                    // is Open, and the StatusType column is passed as the second argument.
                    oWObjectStatusType.StatusType = DBUtils.GetResourceString("WObjectStatusType_StatusType_" + GetDRString(dr, objWObjectStatusType.PropNames.KeyRes.ToString()), GetDRString(dr, objWObjectStatusType.PropNames.StatusType.ToString()));
                    oWObjectStatusType.IsDefault = GetDRBoolean(dr, objWObjectStatusType.PropNames.IsDefault.ToString());
                    oWObjectStatusType.ReasonRequired = GetDRBoolean(dr, objWObjectStatusType.PropNames.ReasonRequired.ToString());
                    oWObjectStatusType.IsTerminator = GetDRBoolean(dr, objWObjectStatusType.PropNames.IsTerminator.ToString());

                    oWObjectType.ListWObjectStatusType.Add(oWObjectStatusType);
                }

                //02 - Regras
                dr.NextResult();
                while (dr.Read())
                {
                    objWRule oWRule = new objWRule();
                    oWRule.IDWRule = GetDRInt32(dr, objWRule.PropNames.IDWRule.ToString());
                    oWRule.IDActualStatus = GetDRInt32(dr, objWRule.PropNames.IDActualStatus.ToString());
                    oWRule.IDNextStatus = GetDRInt32(dr, objWRule.PropNames.IDNextStatus.ToString());
                    oWRule.IDWObjectType = GetDRInt32(dr, objWRule.PropNames.IDWObjectType.ToString());
                    oWObjectType.ListWRule.Add(oWRule);
                }
            }
        }
        
        /// <summary>
        /// The DataView and the object type id are handed straight to the data layer together with
        /// the user id. Any choice of which rows to insert, update or delete is made there.
        /// </summary>
        public static void WObjectStatusTypeSave(DataView dvSatusType, int iIDWObjectType, int iIDUser)
        {
            WorkFlowDataAccess.WObjectStatusTypeSave(dvSatusType, iIDWObjectType, iIDUser);
        }

        public static void WRuleSave(DataView dvRule, int iIDWObjectType, int iIDUser)
        {
            WorkFlowDataAccess.WRuleSave(dvRule, iIDWObjectType, iIDUser);
        }

        /// <summary>
        /// The list is built in the order the reader returns the rows, and it stays empty rather
        /// than null when there is no history.
        /// </summary>
        public static List<objWObjectStatus> GetWObjectStatusHistoric(int iIDRegister, int iIDWClass)
        {
            List<objWObjectStatus> oWObjectStatus = new List<objWObjectStatus>();
            objWObjectStatus oStatus;
            using (IDataReader dr = WorkFlowDataAccess.GetWObjectStatusHistoric(iIDRegister, iIDWClass))
            {
                while (dr.Read())
                {
                    oStatus = new objWObjectStatus();
                    oStatus.CreateDate = GetDRDate(dr, objWObjectStatus.PropNames.CreateDate.ToString());
                    oStatus.CreatedByUser = GetDRInt32(dr, objWObjectStatus.PropNames.CreatedByUser.ToString());
                    oStatus.IDWObject = GetDRInt32(dr, objWObjectStatus.PropNames.IDWObject.ToString());
                    oStatus.IDWObjectStatus = GetDRInt32(dr, objWObjectStatus.PropNames.IDWObjectStatus.ToString());
                    oStatus.IDWObjectStatusType = GetDRInt32(dr, objWObjectStatus.PropNames.IDWObjectStatusType.ToString());
                    oStatus.Reason = GetDRString(dr, objWObjectStatus.PropNames.Reason.ToString());
                    oStatus.StatusDate = GetDRDate(dr, objWObjectStatus.PropNames.StatusDate.ToString());
                    oStatus.StatusType = GetDRString(dr, objWObjectStatus.PropNames.StatusType.ToString());
                    oStatus.UserName = GetDRString(dr, objWObjectStatus.PropNames.UserName.ToString());

                    oWObjectStatus.Add(oStatus);
                }
            }
            return oWObjectStatus;
        }

        /// <summary>
        /// The enum is cast to its int value for the data layer, and the int that comes back is
        /// returned unchanged.
        /// </summary>
        public static int CanDeleteWObjectStatusType(int idWObjectStatusType, EnumWClass wClass)
        {
            return WorkFlowDataAccess.CanDeleteWObjectStatusType(idWObjectStatusType, (int)wClass);
        }

        /// <summary>
        /// The arguments go to the data layer in the order class, new type, old type, and its bool
        /// result is returned as given.
        /// </summary>
        public static bool ReplaceWObjectStatusType(int iIDWClass, int newIDWObjectStatusType, int oldIDWObjectStatusType)
        {
            return WorkFlowDataAccess.ReplaceWObjectStatusType(iIDWClass, newIDWObjectStatusType, oldIDWObjectStatusType);
        }

        #endregion
	}
}
