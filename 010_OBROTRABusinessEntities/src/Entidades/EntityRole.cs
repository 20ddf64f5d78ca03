/*
 * Groups named roles into role types, groups role types into one aggregator, and tracks which
 * roles are selected. An EntityRoleType owns a private list of EntityRole objects and finds,
 * removes and deselects them by name. EntityRoleTypesAgregator searches its role types in list
 * order to find the type that holds a role name, and asks that type whether any role is already
 * selected. Selection lives on each EntityRole through Select and Deselect, and the types only
 * read it. Keeping at most one selected role per type therefore depends on callers checking
 * CanActivateRole before calling Select.
 */
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Entidades
{
    /// <summary>
    /// Contains Roles
    /// </summary>
    public class EntityRoleType
    {
        public string Name { get; set; }

        public int ID { get; set; }

        /// <summary>
        /// Private, so other code reaches the roles only through the methods below. GetRoles still
        /// hands out this list itself, not a copy.
        /// </summary>
        private List<EntityRole> Roles { get; set; }

        public string Table
        {
            get;
            set;
        }

        public EntityRoleType()
        {
            this.Roles = new List<EntityRole>();
        }

        /// <summary>
        /// Name is derived from the table by removing every "Attribute" in it; for example,
        /// "AttributeJudge" gives "Judge". A table without that word leaves Name null, and a null
        /// table throws NullReferenceException at the Contains call.
        /// </summary>
        public EntityRoleType(string table) : this()
        {
            this.Table = table;

            if (table.Contains("Attribute"))
            {
                this.Name = table.Replace("Attribute", "");
            }
        }

        /// <summary>
        /// Derives Name the same way as the table-only constructor and also stores the id. It
        /// chains only to this(), so the Roles list exists before anything else runs.
        /// </summary>
        public EntityRoleType(int id, string table): this()
        {
            this.Table = table;

            if (table.Contains("Attribute"))
            {
                this.Name = table.Replace("Attribute", "");
            }

            this.ID = id;
        }

        /// <summary>
        /// Initialize with a Role already assigned
        /// </summary>
        public EntityRoleType(string table, int idEntityRole, string role) : this(table)
        {
            // Runs after this(table), which itself runs this() first, so Roles already exists when
            // the role is added.
            AddRole(idEntityRole, role);
        }

        public void AddRole(EntityRole role)
        {
            this.Roles.Add(role);
        }

        /// <summary>
        /// Adds without checking names. A second role with the same name is kept, and GetRole will
        /// only ever find the first one.
        /// </summary>
        public void AddRole(int idEntityRole, string role)
        {
            EntityRole entityRole = new EntityRole(idEntityRole, role);
            this.Roles.Add(entityRole);
        }

        /// <summary>
        /// roleGlobalized is stored as the role's NameGlobalized.
        /// </summary>
        public void AddRole(int idEntityRole, string role, string roleGlobalized)
        {
            EntityRole entityRole = new EntityRole(idEntityRole, role, roleGlobalized);
            this.Roles.Add(entityRole);
        }

        public void AddRole(int idEntityRole, string role, string roleGlobalized, string table)
        {
            EntityRole entityRole = new EntityRole(idEntityRole, role, roleGlobalized, table);
            this.Roles.Add(entityRole);
        }

        /// <summary>
        /// Get a role by name
        /// </summary>
        public EntityRole GetRole(string roleName)
        {
            // Returns the first role whose Name equals roleName by ordinal, case-sensitive
            // comparison, or null when none matches.
            return this.Roles.Find(delegate(EntityRole role) { return role.Name == roleName; });
        }

        /// <summary>
        /// Check if there is a role existing in EntityRoleType
        /// </summary>
        public bool Contains(string roleName)
        {
            // Looks the name up, then checks that the result is in the list. For an unknown name
            // this becomes Contains(null), which is false unless a null role was added through
            // AddRole(EntityRole).
            return this.Roles.Contains(this.GetRole(roleName));
        }

        /// <summary>
        /// Check if there is a role existing in EntityRoleType
        /// </summary>
        public bool Contains(EntityRole role)
        {
            return this.Roles.Contains(role);
        }

        /// <summary>
        /// Check if there is any role selected
        /// </summary>
        public bool HasOneSelect()
        {
            // Returns true as soon as one role is selected, and false for an empty list.
            foreach (EntityRole role in this.Roles)
            {
                if (role.IsSelected) return true;
            }
            return false;
        }

        /// <summary>
        /// Return the activated role
        /// </summary>
        /// <returns>EntityRole</returns>
        public EntityRole GetActivatedRole()
        {
            foreach (EntityRole role in this.Roles)
            {
                // Returns the first selected role in list order, or null when none is selected.
                if (role.IsSelected) return role;
            }
            return null;
        }

        /// <summary>
        /// Remove a role from a EntityRoleType
        /// </summary>
        public void RemoveRole(string role)
        {
            // Removes the first role with that name. An unknown name turns this into Remove(null),
            // which leaves the list unchanged.
            this.Roles.Remove(this.GetRole(role));
        }

        public List<EntityRole> GetRoles()
        {
            // Returns the live list, so any change the caller makes also changes this role type.
            return this.Roles;
        }

        public void ResetRoles()
        {
            foreach (EntityRole role in this.Roles)
            {
                role.Deselect();
            }
        }
    }

    /// <summary>
    /// One role with an id, a name, an optional globalized name, the table it belongs to, and a
    /// selection flag that starts false.
    /// </summary>
    public class EntityRole
    {
        /// <summary>
        /// Role ID
        /// </summary>
        public int IDEntityRole { get; set; }

        /// <summary>
        /// Role Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Role in globalization string (optional)
        /// </summary>
        public string NameGlobalized { get; set; }

        /// <summary>
        /// Role is selected
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Table where the role is stored
        /// </summary>
        public string Table { get; set; }

        /// <summary>
        /// The two shorter constructors leave Table null, and this one also leaves NameGlobalized
        /// null.
        /// </summary>
        public EntityRole(int idEntityRole, string name)
        {
            this.IDEntityRole = idEntityRole;
            this.Name = name;
        }

        public EntityRole(int idEntityRole, string name, string nameGlobalized)
        {
            this.IDEntityRole = idEntityRole;
            this.Name = name;
            this.NameGlobalized = nameGlobalized;
        }

        public EntityRole(int idEntityRole, string name, string nameGlobalized, string table)
        {
            this.IDEntityRole = idEntityRole;
            this.Name = name;
            this.NameGlobalized = nameGlobalized;
            this.Table = table;
        }

        public void Select()
        {
            this.IsSelected = true;
        }

        public void Deselect()
        {
            this.IsSelected = false;
        }
    }

    public class EntityRoleTypesAgregator
    {
        public List<EntityRoleType> RoleTypes { get; set; }

        public EntityRoleTypesAgregator()
        {
            this.RoleTypes = new List<EntityRoleType>();
        }

        public EntityRoleType GetRoleTypeByRole(string role)
        {
            // Returns the first role type, in list order, that holds a role with this name, or
            // null if none does.
            foreach (EntityRoleType roleType in this.RoleTypes)
            {
                if (roleType.Contains(role))
                    return roleType;
            }
            return null;
        }

        public EntityRole GetRole(string role)
        {
            foreach (EntityRoleType roleType in this.RoleTypes)
            {
                // Contains and GetRole each search the type by name, so a found role is looked up
                // twice.
                if (roleType.Contains(role))
                    return roleType.GetRole(role);
            }
            return null;
        }

        public bool CanActivateRole(string role)
        {
            // A role name found in no type gives null here, and the next line then throws
            // NullReferenceException, so callers must pass a known role. The result is true only
            // when no role of that type is selected. For example, for a type holding roles A and B
            // where B is selected, asking about A returns false.
            EntityRoleType entityRoleType = GetRoleTypeByRole(role);
            return !entityRoleType.HasOneSelect();
        }

        public void RemoveRole(string role)
        {
            // Same precondition as CanActivateRole: a role name found in no type throws
            // NullReferenceException on the next line.
            EntityRoleType entityRoleType = GetRoleTypeByRole(role);
            entityRoleType.RemoveRole(role);
        }

        public List<EntityRole> GetRoles()
        {
            // Builds a new list in role type order, then in role order within each type. The list
            // itself is new, but the role objects are shared, so selecting one from this list
            // selects it in its type too.
            List<EntityRole> roles = new List<EntityRole>();
            foreach (EntityRoleType entityRoleType in this.RoleTypes)
            {
                foreach (EntityRole entityRole in entityRoleType.GetRoles())
                {
                    roles.Add(entityRole);
                }
            }

            return roles;
        }

        public void ResetRoles()
        {
            foreach (EntityRoleType entityRoleType in this.RoleTypes)
            {
                entityRoleType.ResetRoles();
            }
        }

    }
}
