/*
 * Fetches, lists, inserts, updates and deletes check lists and adds their tasks, expenses,
 * deadlines and Outlook items, mostly by passing calls to CheckListDataAccess. Single reads are
 * mapped field by field through the BaseBusinessRules reader helpers. The folder listing returns
 * two tables tied together by check-list ID.
 */
using System.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.CheckList;
using OBROTRA.DataAccess.CheckList;

namespace OBROTRA.BusinessEntities.CheckList
{
    public class CheckListBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Maps only the first row. With no row, the caller gets a new object whose properties keep
        /// their defaults, never null.
        /// </summary>
        public static objCheckList GetCheckListByID(int IDKLCheckList)
        {
            objCheckList _objCheckList = new objCheckList();
            using (IDataReader dr = CheckListDataAccess.GetCheckListByID(IDKLCheckList))
            {
                if (dr.Read())
                {
                    _objCheckList.IDKLCheckList = BaseBusinessRules.GetDRInt32(dr, "IDKLCheckList");
                    _objCheckList.IDKLCheckListType = BaseBusinessRules.GetDRInt32(dr, "IDKLCheckListType");
                    _objCheckList.IDKLFolder = BaseBusinessRules.GetDRInt32(dr, "IDKLFolder");
                    _objCheckList.Title = BaseBusinessRules.GetDRString(dr, "Title");
                    _objCheckList.Date = BaseBusinessRules.GetDRDate(dr, "Date");
                    _objCheckList.IDEntityAssignedTo = BaseBusinessRules.GetDRInt32(dr, "IDEntityAssignedTo");
                    _objCheckList.Notes = BaseBusinessRules.GetDRString(dr, "Notes");
                    _objCheckList.IsCompleted = BaseBusinessRules.GetDRBoolean(dr, "IsCompleted");
                    _objCheckList.CreateDate = BaseBusinessRules.GetDRDate(dr, "CreateDate");
                    _objCheckList.CreatedByUser = BaseBusinessRules.GetDRInt32(dr, "CreatedByUser");
                    _objCheckList.ModifyDate = BaseBusinessRules.GetDRDate(dr, "ModifyDate");
                    _objCheckList.ModifiedByUser = BaseBusinessRules.GetDRInt32(dr, "ModifiedByUser");
                }
            }
            return _objCheckList;
        }

        public static DataSet GetAllCheckListType()
        {
            return CheckListDataAccess.GetAllCheckListType();
        }

        public static DataSet GetCheckListByIDKLFolder(int IDKLFolder, string CultureKey)
        {
            DataSet _ds = CheckListDataAccess.GetCheckListByIDKLFolder(IDKLFolder, CultureKey);
            // The relation ties table 0 to table 1 on IDKLCheckList and adds constraints, so
            // check-list IDs in table 0 must be unique and each row in table 1 must point at one
            // of them, or Add throws.
            _ds.Relations.Add("CheckList_Type", _ds.Tables[0].Columns["IDKLCheckList"], _ds.Tables[1].Columns["IDKLCheckList"]);
            return _ds;
        }

        /// <summary>
        /// Returns whatever integer the data layer's insert returns.
        /// </summary>
        public static int Insert(objCheckList oCheckList)
        {
            return CheckListDataAccess.Insert(oCheckList);
        }

        public static void Update(objCheckList oCheckList)
        {
            CheckListDataAccess.Update(oCheckList);
        }

        public static void Delete(objCheckList oCheckList)
        {
            CheckListDataAccess.Delete(oCheckList);
        }

        public static void InsertTask(objCheckListTask oCheckListTask)
        {
            CheckListDataAccess.InsertTask(oCheckListTask);
        }

        public static void InsertExpense(objCheckListExpense oCheckListExpense)
        {
            CheckListDataAccess.InsertExpense(oCheckListExpense);
        }

        public static void InsertDeadline(objCheckListDeadline oCheckListDeadline)
        {
            CheckListDataAccess.InsertDeadline(oCheckListDeadline);
        }

        public static void InsertOutlook(objCheckListOutlook oCheckListOutlook)
        {
            CheckListDataAccess.InsertOutlook(oCheckListOutlook);
        }

        /// <summary>
        /// Both the ID and the item kind go to the data layer as strings, unchanged.
        /// </summary>
        public static void DeleteItem(string id, string item)
        {
            CheckListDataAccess.DeleteItem(id, item);
        }
    }
}
