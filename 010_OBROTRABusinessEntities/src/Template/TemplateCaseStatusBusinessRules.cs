/*
 * Reads and saves rows that tie a task or expense template to case statuses. Each public read
 * comes in a task form and an expense form; both call one private method, passing -1 for the
 * template kind not in use, so the data layer always receives both ids. Readers are turned into
 * object lists inside a using block, which closes each reader before the list is returned.
 * ConfigirationSet applies a whole edit session by calling Delete, Update and Insert in that
 * order.
 */
using System.Collections.Generic;
using OBROTRA.Util;
using OBROTRA.DataAccess.Template;
using OBROTRA.BusinessObjects.Template;
using System.Data;
using OBROTRA.BusinessObjects.WorkFlow;

namespace OBROTRA.BusinessEntities.Template
{
    public class TemplateCaseStatusBusinessRules : BaseBusinessRules
    {
        public static List<TemplateCaseStatus> GetAllCaseStateByTaskTemplate(int idTaskTemplate)
        {
            return GetAllCaseStateByTemplateID(idTaskTemplate, -1);
        }

        public static List<TemplateCaseStatus> GetAllCaseStateByExpenseTemplate(int idExpenseTemplate)
        {
            return GetAllCaseStateByTemplateID(-1, idExpenseTemplate);
        }

        /// <summary>
        /// Maps every row of the reader to a TemplateCaseStatus. Column names come from the
        /// ProporNames enum members as text, so renaming an enum member changes which column is
        /// read. No rows give an empty list, never null.
        /// </summary>
        private static List<TemplateCaseStatus> GetAllCaseStateByTemplateID(int idTaskTemplate, int idExpenseTemplate)
        {
            List<TemplateCaseStatus> TemplateCaseStatusList = null;
            using (IDataReader dr = TemplateCaseStatusDataAccess.GetAllCaseStateByTemplate(idTaskTemplate, idExpenseTemplate))
            {
                TemplateCaseStatusList = new List<TemplateCaseStatus>();
                while (dr.Read())
                {
                    TemplateCaseStatus templateCaseStatus = new TemplateCaseStatus();
                    templateCaseStatus.IDTemplateKLCaseStatusWF = GetDRInt32(dr, TemplateCaseStatus.ProporNames.IDTemplateKLCaseStatusWF.ToString());
                    templateCaseStatus.IDKSITemplateTask = GetDRInt32(dr, TemplateCaseStatus.ProporNames.IDKSITemplateTask.ToString());
                    templateCaseStatus.IDKSITemplateExpense = GetDRInt32(dr, TemplateCaseStatus.ProporNames.IDKSITemplateExpense.ToString());
                    templateCaseStatus.IDKLCaseType = GetDRInt32(dr, TemplateCaseStatus.ProporNames.IDKLCaseType.ToString());
                    templateCaseStatus.IDKLCaseStatusNext = GetDRInt32(dr, TemplateCaseStatus.ProporNames.IDKLCaseStatusNext.ToString());
                    templateCaseStatus.IDKLCaseStatusCurrent = GetDRInt32(dr, TemplateCaseStatus.ProporNames.IDKLCaseStatusCurrent.ToString());
                    templateCaseStatus.Notes = GetDRString(dr, TemplateCaseStatus.ProporNames.Notes.ToString());
                    TemplateCaseStatusList.Add(templateCaseStatus);
                }
            }
            return TemplateCaseStatusList;
        }

        public static List<objWObjectStatusType> GetAvaliableCaseStateByTaskTemplateAndCase(int idTaskTemplate, int idKLCase, out int IDWCaseStatusCurrent)
        {
            return GetAvaliableCaseStateByTemplateAndCase(idTaskTemplate, -1, idKLCase, out IDWCaseStatusCurrent);
        }

        public static List<objWObjectStatusType> GetAvaliableCaseStateByExpenseTemplateAndCase(int idExpenseTemplate, int idKLCase, out int IDWCaseStatusCurrent)
        {
            return GetAvaliableCaseStateByTemplateAndCase(-1, idExpenseTemplate, idKLCase, out IDWCaseStatusCurrent);
        }

        /// <summary>
        /// Reads two result sets from one call: the first becomes the returned list of states, and
        /// the second supplies the case's current state through the out parameter.
        /// IDWCaseStatusCurrent stays -1 when the second set has no rows; if it has several, the
        /// last row wins.
        /// </summary>
        private static List<objWObjectStatusType> GetAvaliableCaseStateByTemplateAndCase(int idTaskTemplate, int idExpenseTemplate, int idKLCase, out int IDWCaseStatusCurrent)
        {
            List<objWObjectStatusType> caseStateList = null;
            IDWCaseStatusCurrent = -1;
            using (IDataReader dr = TemplateCaseStatusDataAccess.GetAvaliableCaseStateByTemplateAndCase(idTaskTemplate, idExpenseTemplate, idKLCase))
            {
                caseStateList = new List<objWObjectStatusType>();
                while (dr.Read())//First result set contains the avaliable states
                {
                    objWObjectStatusType wObjectStatusType = new objWObjectStatusType();
                    wObjectStatusType = new objWObjectStatusType();
                    wObjectStatusType.IDWObjectStatusType = GetDRInt32(dr, objWObjectStatusType.PropNames.IDWObjectStatusType.ToString());
                    wObjectStatusType.IDWObjectType = GetDRInt32(dr, objWObjectStatusType.PropNames.IDWObjectType.ToString());
                    wObjectStatusType.StatusType = GetDRString(dr, objWObjectStatusType.PropNames.StatusType.ToString());
                    wObjectStatusType.IsDefault = GetDRBoolean(dr, objWObjectStatusType.PropNames.IsDefault.ToString());
                    wObjectStatusType.ReasonRequired = GetDRBoolean(dr, objWObjectStatusType.PropNames.ReasonRequired.ToString());
                    caseStateList.Add(wObjectStatusType);
                }

                // Moves from the first result set to the second; the loop above has already read
                // the first set to its end.
                dr.NextResult();
                while (dr.Read())//Second result set contains the current state (can be a not avaliable state in the avaliable states on the first result set)
                {
                    IDWCaseStatusCurrent = GetDRInt32(dr, objWObjectStatusType.PropNames.IDWObjectStatusType.ToString());
                }
            }
            return caseStateList;
        }

        /// <summary>
        /// Deletes the removed ids first, then updates the edited rows, then inserts the added
        /// rows, skipping any empty list. Removed, Edited and Added must all be non-null, since
        /// Count is read on each.
        /// </summary>
        public static void ConfigirationSet(TemplateCaseStatusSet TemplateCaseStatusConfig)
        {
            if (TemplateCaseStatusConfig.Removed.Count > 0)
            {
                Delete(TemplateCaseStatusConfig.Removed);
            }

            if (TemplateCaseStatusConfig.Edited.Count > 0)
            {
                Update(TemplateCaseStatusConfig.Edited);
            }

            if (TemplateCaseStatusConfig.Added.Count > 0)
            {
                Insert(TemplateCaseStatusConfig.Added);
            }
        }

        /// <summary>
        /// Inserts rows one at a time, one data-access call per item, in list order; an empty list
        /// makes no call.
        /// </summary>
        public static void Insert(List<TemplateCaseStatus> TemplateCaseStatusAdded)
        {
            if (TemplateCaseStatusAdded.Count > 0)
            {
                foreach (TemplateCaseStatus obj in TemplateCaseStatusAdded)
                {
                    TemplateCaseStatusDataAccess.Insert(obj);
                }
            }
        }

        /// <summary>
        /// Same pattern as Insert: one update call per edited row, in list order.
        /// </summary>
        public static void Update(List<TemplateCaseStatus> TemplateCaseStatusEdited)
        {
            if (TemplateCaseStatusEdited.Count > 0)
            {
                foreach (TemplateCaseStatus obj in TemplateCaseStatusEdited)
                {
                    TemplateCaseStatusDataAccess.Update(obj);
                }
            }
        }

        /// <summary>
        /// Deletes all given ids with a single data-access call, passing the range that
        /// DBUtils.BuildInclauseRange builds from the list; an empty list makes no call.
        /// </summary>
        public static void Delete(List<int> TemplateCaseStatusDeleted)
        {
            if (TemplateCaseStatusDeleted.Count > 0)
            {
                TemplateCaseStatusDataAccess.DeleteInClause(DBUtils.BuildInclauseRange(TemplateCaseStatusDeleted));
            }
        }
    }
}
