/*
 * Business rules for departments, mostly thin pass-throughs to DepartmentDataAccess. Two methods
 * read a data reader themselves: GetAllByEntity turns rows into id/name pairs, and
 * canDeleteDepartment turns a count returned by the data layer into a yes/no answer.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess;
using OBROTRA.DataAccess.Department;

namespace OBROTRA.BusinessEntities.Department
{
    public class DepartmentBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Get all existing departments.
        /// </summary>
        /// <returns>DataSet with all departments</returns>
        public static DataSet GetAllDepartment()
        {
            return DepartmentDataAccess.GetAllDepartment();
        }
        
        /// <summary>
        /// Gets the departments list by entity id.
        /// </summary>
        /// <param name="idEntity">The entity id.</param>
        /// <returns></returns>
        public static List<KeyValuePair<int, string>> GetAllByEntity(int idEntity) 
        {
            var departments = new List<KeyValuePair<int, string>>();
            // The reader is disposed by the using block even if mapping throws; pairs are added in
            // reader order, and an entity with no departments yields an empty list.
            using (IDataReader dr = DepartmentDataAccess.GetAllByEntity(idEntity))
            {
                while (dr.Read())
                {
                    var department = new KeyValuePair<int, string>(GetDRInt32(dr, "IDDepartment"), GetDRString(dr, "Department"));
                    departments.Add(department);
                }
            }
            return departments;
        }
        
        /// <summary>
        /// Insert a new Department.
        /// </summary>
        /// <param name="sDepartmentName">Department name.</param>
        /// <param name="iIDUser">iIDUser request user.</param>
        public static int InsertDepartment(string sDepartmentName, int iIDEntity, int iIDUser, int idDepartmentParent)
        {
            // The int produced by the data-access insert is returned to the caller unchanged.
            return DepartmentDataAccess.InsertDepartment(sDepartmentName, iIDEntity, iIDUser, idDepartmentParent);
        }

        /// <summary>
        /// Update a Department
        /// </summary>
        /// <param name="sDepartmentName">Department name.</param>
        /// <param name="iIDDepartment">Department Identifier.</param>
        /// <param name="iIDUser">Request user.</param>
        public static void UpdateDepartment(string sDepartmentName, int iIDDepartment, int iIDUser)
        {
            DepartmentDataAccess.UpdateDepartment(sDepartmentName, iIDDepartment, iIDUser);
        }

        /// <summary>
        /// Delete a Department
        /// </summary>
        /// <param name="iIDDepartment">Department Identifier.</param>
        public static void DeleteDepartment(int iIDDepartment)
        {
            DepartmentDataAccess.DeleteDepartment(iIDDepartment);
        }

        
        public static void UpdateDepartmentHead(int iIDDepartment,int iIDEntity, int iIDUser)
        {
            // Pass-through taking the department, the entity and the acting user.
            DepartmentDataAccess.UpdateDepartmentHead(iIDDepartment,iIDEntity, iIDUser);
        }

        public static bool canDeleteDepartment(int IDDpartmentToRemove)
        {
            // Only the first row's Total column is inspected; any further rows are ignored.
            using (IDataReader dr = DepartmentDataAccess.canDeleteDepartment(IDDpartmentToRemove))
            {
                if (dr.Read())
                {
                    // Deletion is allowed only when Total is non-null and exactly 0; a Total of 3
                    // returns false, and so does a null Total.
                    if (dr.IsDBNull(dr.GetOrdinal("Total")) == false && dr.GetInt32(dr.GetOrdinal("Total")) == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // When the query returns no row at all, deletion is reported as allowed.
                    return true;
                }
            }

        }
    }
}
