/*
 * Role data with two derived, lazily cached lists that stand in for RoleRights and RoleFunctions,
 * which are left out of JSON. Rights names every true bool property of RoleRights, and Functions
 * lists the enabled RoleFunctions entries. Both lists are built on first read and then kept, so
 * set their sources before reading them.
 */
using MiviZo.RestApi.Contracts.Base;
using Common.Enums.EntityEnums;
using Common.Roles;
using System.Text.Json.Serialization;

namespace MiviZo.RestApi.Contracts.User
{
    public class RoleFunctionRestApiContract
    {
        public RoleFunctionEnum RoleValue { get; set; }
        /// <summary>
        /// Enum.GetName returns null when RoleValue is not a named member.
        /// </summary>
        public string Name { get => Enum.GetName(typeof(RoleFunctionEnum), RoleValue); }
    }

    public class RoleRestApiContract : BaseRestApiContract
    {
        private List<string> rights;
        private List<RoleFunctionRestApiContract> _functions;
        public string Name { get; set; }

        public string ShortDescription { get; set; }

        [JsonIgnore]
        public RoleRights RoleRights { get; set; }
        public List<string> Rights
        {
            get
            {
                // A null result is not cached, so here and in Functions the list is rebuilt on
                // every read until it is non-null.
                if (rights == null)
                {
                    // Get rights from RoleRights instance and create collection for front
                    rights = GetRoleRightsList();
                }

                return rights;
            }
        }
        
        
        public List<Guid> DepartmentStationIds { get; set; }
        public List<Guid> ResourceTypeIds { get; set; }
        [JsonIgnore]
        public RoleFunctions RoleFunctions { get; set; }
        public List<RoleFunctionRestApiContract> Functions
        {
            get
            {
                if (_functions == null)
                    // Get functions from RoleFunctions instance and create collection for front
                    _functions = GetFunctionList();

                return _functions;
            }
        }

        /// <summary>
        /// Each of these flags is false when RoleFunctions is null.
        /// </summary>
        public bool IsInternalRole => RoleFunctions?.InternalRole == true;
        public bool IsExternalRole => RoleFunctions?.ExternalRole == true;
        public bool IsResourceRole => RoleFunctions?.ResourceRole == true;

        public BasicColorEnum? Color { get; set; }

        private List<RoleFunctionRestApiContract> GetFunctionList()
        {
            // Keeps the entries whose Value is true and maps Function.Value to RoleValue, giving
            // null when RoleFunctions is null.
            return RoleFunctions?.Values.Values.ToList().Where(x => x.Value).Select(x => new RoleFunctionRestApiContract()
            {
                RoleValue = x.Function.Value,
            }).ToList();
        }

        private List<string> GetRoleRightsList()
        {
            // && binds tighter than ||, so this returns null when RoleRights is null or when the
            // role is neither internal nor a resource role, such as an external-only role.
            if (RoleRights == null || RoleFunctions?.InternalRole != true && RoleFunctions?.ResourceRole != true) return null;

            var rightsProperies = new List<string>();
            var rightProperties = RoleRights.GetType().GetProperties();
            // The type must match bool exactly, so bool? properties are skipped.
            var properties = rightProperties.Where(x => x.PropertyType == typeof(bool));

            foreach (var right in properties)
            {
                if ((bool)right.GetValue(RoleRights))
                    rightsProperies.Add(right.Name);
            }
            return rightsProperies;
        }
    }
}
