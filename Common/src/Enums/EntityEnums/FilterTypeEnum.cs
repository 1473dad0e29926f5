namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// A zero or any other value does not map to a named filter type.
    /// </summary>
    public enum FilterTypeEnum
    {
        /// <summary>The operation display fields</summary>
        Overview = 1,
        /// <summary>The document archive filters</summary>
        DocumentArchiveLogic = 2,
    }
}
