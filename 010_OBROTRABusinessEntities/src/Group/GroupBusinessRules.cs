/*
 * Business layer for groups of entities. Most members forward to GroupDataAccess and return a
 * DataSet, an open IDataReader or nothing. Two members do work here: GroupEntityGetFirstByEntity
 * reduces the group links of an entity to one group ID, and GroupEntityGetByIDGroup maps a reader
 * of group members into objGroupEntity objects. Links are added one at a time or as a list, and
 * removed by link ID or by entity.
 */
using System.Data;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Entity;
using OBROTRA.DataAccess.Group;


namespace OBROTRA.BusinessEntities.Group
{
    public class GroupBusinessRules
    {
        public static DataSet GetAll()
        {
            return GroupDataAccess.GetAll();
        }

        public static DataSet GetAllGroup()
        {
            return GroupDataAccess.GetAllGroup();
        }

        /// <summary>
        /// Hands back an open IDataReader. The caller owns it and should dispose it, as
        /// GroupEntityGetByIDGroup does with the reader it gets.
        /// </summary>
        public static IDataReader GetAllGroupDR()
        {
            return GroupDataAccess.GetAllGroupDR();
        }


        /// <summary>
        /// Links one entity to one group and records the acting user.
        /// </summary>
        public static void GroupEntityInsert(int IDGroup, int IDEntity, int IDUser)
        {
            GroupDataAccess.GroupEntityInsert(IDGroup, IDEntity, IDUser);
        }

        /// <summary>
        /// List overload: all links go to the data layer in one call, and no separate user ID is
        /// supplied.
        /// </summary>
        public static void GroupEntityInsert(List<objGroupEntity> lst)
        {
            GroupDataAccess.GroupEntityInsert(lst);
        }

        /// <summary>
        /// Deletes by entity ID, whereas GroupEntityDelete deletes by link ID.
        /// </summary>
        public static void GroupEntityDeleteByEntity(int IDEntity)
        {
            GroupDataAccess.GroupEntityDeleteByEntity(IDEntity);
        }

        public static DataSet GroupEntityGetByEntity(int IDEntity)
        {
            return GroupDataAccess.GroupEntityGetByEntity(IDEntity);
        }


        /// <summary>
        /// Returns the IDGroup in the first row of the first table from GroupEntityGetByEntity. It
        /// returns -1 when the DataSet has no tables or its first table has no rows. The row order
        /// from the data layer decides which group counts as first: rows with IDGroup 7 and then 3
        /// yield 7.
        /// </summary>
        public static int GroupEntityGetFirstByEntity(int IDEntity)
        {
            DataSet dsGroup = GroupDataAccess.GroupEntityGetByEntity(IDEntity);
            if (dsGroup.Tables.Count > 0 && dsGroup.Tables[0].Rows.Count > 0)
            {
                // The value goes through ToString and int.Parse, so this works whether the column
                // holds an int or digit text.
                return int.Parse(dsGroup.Tables[0].Rows[0]["IDGroup"].ToString());
            }
            return -1;
        }

        public static void GroupDelete(int IDGroup)
        {
            GroupDataAccess.GroupDelete(IDGroup);
        }

        public static DataSet GroupGetCurrentAccount(int IDGroup)
        {
            return GroupDataAccess.GroupGetCurrentAccount(IDGroup);
        }

        /// <summary>
        /// Builds one objGroupEntity for each reader row by copying ten columns by name. A DBNull
        /// column is skipped, so that property keeps the default set by objGroupEntity. Every
        /// column must exist in the result, because GetOrdinal throws for an unknown name.
        /// </summary>
        public static List<objGroupEntity> GroupEntityGetByIDGroup(int IDGroup)
        {
            List<objGroupEntity> lstGroupEntity = new List<objGroupEntity>();

            // The using block disposes the reader even if mapping throws. The return inside it
            // runs before disposal, so the list is complete before the reader closes.
            using (IDataReader reader = GroupDataAccess.GroupEntityGetByIDGroup(IDGroup))
            {
                while (reader.Read())
                {
                    objGroupEntity newGroupEntity = new objGroupEntity();

                    if (!reader.IsDBNull(reader.GetOrdinal("IDGroupEntity")))
                    {
                        // GetInt32 needs the column to hold a 32-bit integer; any other type makes
                        // the read throw instead of converting.
                        newGroupEntity.IDGroupEntity = reader.GetInt32(reader.GetOrdinal("IDGroupEntity"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("IDGroup")))
                    {
                        newGroupEntity.IDGroup = reader.GetInt32(reader.GetOrdinal("IDGroup"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("IDEntity")))
                    {
                        newGroupEntity.IDEntity = reader.GetInt32(reader.GetOrdinal("IDEntity"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("IDAttributeCustomer")))
                    {
                        newGroupEntity.IDAttributeCustomer = reader.GetInt32(reader.GetOrdinal("IDAttributeCustomer"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Name")))
                    {
                        // The text columns are read with GetString, which likewise needs a
                        // string-typed column.
                        newGroupEntity.Name = reader.GetString(reader.GetOrdinal("Name"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Address")))
                    {
                        newGroupEntity.Address = reader.GetString(reader.GetOrdinal("Address"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Phone")))
                    {
                        newGroupEntity.Phone = reader.GetString(reader.GetOrdinal("Phone"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Mobile")))
                    {
                        newGroupEntity.Mobile = reader.GetString(reader.GetOrdinal("Mobile"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Fax")))
                    {
                        newGroupEntity.Fax = reader.GetString(reader.GetOrdinal("Fax"));
                    }

                    if (!reader.IsDBNull(reader.GetOrdinal("Email")))
                    {
                        newGroupEntity.Email = reader.GetString(reader.GetOrdinal("Email"));
                    }

                    lstGroupEntity.Add(newGroupEntity);
                }
                return lstGroupEntity;
            }
        }


        public static void GroupEntityDelete (int IDGroupEntity)
        {
            GroupDataAccess.GroupEntityDelete(IDGroupEntity);
        }

        public static DataSet GroupEntityGetEntityToAdd(int IDGroup)
        {
            return GroupDataAccess.GroupEntityGetEntityToAdd(IDGroup);
        }

        /// <summary>
        /// Returns the int from GroupDataAccess.GroupInsert unchanged.
        /// </summary>
        public static int GroupInsert(string name, int idUser)
        {
            return GroupDataAccess.GroupInsert(name, idUser);
        }
    }
}
