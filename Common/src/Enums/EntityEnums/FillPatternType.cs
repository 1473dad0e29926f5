using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>The different types of the fill pattern</summary>
    [GenerateClientEnum]
    public enum FillPatternType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is never a valid pattern. Keep the existing values stable
        /// when adding patterns.
        /// </summary>
        Acute = 1,
        Disaster = 2,
        Color100 = 3,
        Effected = 4,
        Menace = 5,
    }
}
