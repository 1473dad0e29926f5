/*
 * Models a role's permissions as one RoleFunctionEnum flags value, built either from a raw value
 * or from a role kind plus selected functions. HasRole and the five role-kind properties test bits
 * of that value. Values lists every function except the role kinds, obsolete members and
 * caller-excluded members, each paired with whether it is set. The result suits editing screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;

namespace Common.Roles
{
    /// <summary>
    /// One entry of Values: the function wrapped in an enum contract, whether its bit is set in
    /// AllFunctions, and a role-kind marker.
    /// </summary>
    public class FunctionValue
    {
        public EnumContract<RoleFunctionEnum> Function { get; set; }
        public bool Value { get; set; }
        public bool IsRoleKindFunction { get; set; }
    }

    [Serializable]
    public class RoleFunctions
    {
        /// <summary>
        /// Null means only obsolete members are left out of Values; the constructor taking selected
        /// functions always leaves it null.
        /// </summary>
        private readonly IEnumerable<RoleFunctionEnum> roleFunctionEnumsToExclude;

        public bool ExternalRole => HasRole(RoleFunctionEnum.ExternalRole);
        public bool ExternalUserViaEmailRole => HasRole(RoleFunctionEnum.ExternalUserViaEmailRole);
        public bool InternalRole => HasRole(RoleFunctionEnum.InternalRole);
        public bool ResourceRole => HasRole(RoleFunctionEnum.ResourceRole);
        public bool DorbevexRole => HasRole(RoleFunctionEnum.DorbevexRole);

        /// <summary>
        /// Combined flags read by HasRole; every role-kind property goes through it.
        /// </summary>
        public RoleFunctionEnum AllFunctions { get; private set; }

        /// <summary>
        /// _values creates a new Lazy on each read, so every access of Values rebuilds the
        /// dictionary from the current AllFunctions.
        /// </summary>
        public Dictionary<string, FunctionValue> Values => _values.Value;
        
        /// <summary>
        /// Builds a new array on each access; these five members never appear in Values.
        /// </summary>
        public static RoleFunctionEnum[] RoleKindFunctions => new[]
        {
            RoleFunctionEnum.InternalRole,
            RoleFunctionEnum.ExternalRole,
            RoleFunctionEnum.ExternalUserViaEmailRole,
            RoleFunctionEnum.ResourceRole,
            RoleFunctionEnum.DorbevexRole
        };

        private Lazy<Dictionary<string, FunctionValue>> _values => new Lazy<Dictionary<string, FunctionValue>>(() => GetFunctionValuesDictionary());

        /// <summary>
        /// Starts with only InternalRole set.
        /// </summary>
        public RoleFunctions(IEnumerable<RoleFunctionEnum> roleFunctionEnumsToExclude)
            : this(RoleFunctionEnum.InternalRole, roleFunctionEnumsToExclude)
        {}

        public RoleFunctions(
            IEnumerable<RoleFunctionEnum> selectedFunctions, 
            bool internalRole, 
            bool externalRole, 
            bool externalUserViaEmailRole, 
            bool isResourceRole,
            bool dorbevexRole)
        {
            AllFunctions = CalculateValue(selectedFunctions, internalRole, externalRole, externalUserViaEmailRole, isResourceRole, dorbevexRole);
        }

        public RoleFunctions(RoleFunctionEnum functionsValue, IEnumerable<RoleFunctionEnum> roleFunctionEnumsToExclude = null)
        {
            AllFunctions = functionsValue;
            this.roleFunctionEnumsToExclude = roleFunctionEnumsToExclude;
        }

        /// <summary>
        /// Obsolete members are always excluded; a caller list is merged with them and duplicates
        /// removed.
        /// </summary>
        private IEnumerable<RoleFunctionEnum> GetRoleFunctionEnumsToExclude(IEnumerable<RoleFunctionEnum> roleFunctionEnumsToExclude)
        {
            var obsoleteRoleFunctions = EnumHelper.GetEnumValues<RoleFunctionEnum>().Where(x => EnumHelper.IsObsolete(x));
            if(roleFunctionEnumsToExclude == null)
            {
                return obsoleteRoleFunctions;
            }

            return roleFunctionEnumsToExclude.Union(obsoleteRoleFunctions).Distinct();
        }

        /// <summary>
        /// HasFlag is true only when every bit of roleEnum is set, so passing None (zero) always
        /// returns true.
        /// </summary>
        public bool HasRole(RoleFunctionEnum roleEnum)
        {
            return AllFunctions.HasFlag(roleEnum);
        }

        private Dictionary<string, FunctionValue> GetFunctionValuesDictionary()
        {
            var functionValues = new Dictionary<string, FunctionValue>();
            foreach (RoleFunctionEnum functionEnumValue in Enum.GetValues(typeof(RoleFunctionEnum)))
            {
                // The exclusion list is recomputed for each enum member visited.
                if (GetRoleFunctionEnumsToExclude(roleFunctionEnumsToExclude).Contains(functionEnumValue) || RoleKindFunctions.Contains(functionEnumValue))
                {
                    continue;
                }

                // Indexer assignment rather than Add means a value that GetValues lists twice just
                // overwrites its entry instead of throwing.
                functionValues[functionEnumValue.ToString()] = new FunctionValue()
                {
                    Function = new EnumContract<RoleFunctionEnum>(functionEnumValue),
                    Value = HasRole(functionEnumValue),
                    IsRoleKindFunction = RoleKindFunctions.Contains(functionEnumValue)
                };
            }

            return functionValues;
        }

        /// <summary>
        /// Checks the role kinds in order: internal, external, external via email, resource,
        /// Dorbevex. Only the first true one is set. Selected functions are ORed in only for an
        /// internal role. For example, internalRole false and externalRole true with selected [X]
        /// yields just ExternalRole. All flags false yields None. A null list throws even when it
        /// would be ignored.
        /// </summary>
        private static RoleFunctionEnum CalculateValue(
            IEnumerable<RoleFunctionEnum> selectedFunctions, 
            bool internalRole, 
            bool externalRole, 
            bool externalUserViaEmailRole,
            bool isResourceRole,
            bool dorbevexRole)
        {
            if (selectedFunctions == null)
            {
                throw new ArgumentNullException("selectedFunctions");
            }

            var functionValue = RoleFunctionEnum.None;

            if (internalRole)
            {
                functionValue |= RoleFunctionEnum.InternalRole;
                functionValue = selectedFunctions.Aggregate(functionValue, (current, functionValue1) => current | functionValue1);
            }
            else if (externalRole)
            {
                functionValue |= RoleFunctionEnum.ExternalRole;
            }
            else if (externalUserViaEmailRole)
            {
                functionValue |= RoleFunctionEnum.ExternalUserViaEmailRole;
            }
            else if (isResourceRole)
            {
                functionValue |= RoleFunctionEnum.ResourceRole;
            }
            else if (dorbevexRole)
            {
                functionValue |= RoleFunctionEnum.DorbevexRole;
            }

            return functionValue;
        }
    }
}
