using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// The type of user restriction for an incident filter
    /// </summary>
    [GenerateClientEnum]
    public enum FilterRoleTypeEnum
    {
        /// <summary>A restriction is not available</summary>
        All = 1,

        /// <summary>A restriction to see his own operations</summary>
        Own = 2,

        /// <summary>A restriction to see operations of the own department</summary>
        Department = 3,
    }
}
