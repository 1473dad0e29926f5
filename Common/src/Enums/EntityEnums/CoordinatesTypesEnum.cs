/*
 * Lists coordinate notations, numbered 1 to 5: decimal degrees, degrees with decimal minutes,
 * degrees, minutes and seconds, UTM and MGRS.
 */
using Common.Attributes;
using System.ComponentModel;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Besides GenerateClientEnum, the type carries a System.ComponentModel Description that holds
    /// its own name.
    /// </summary>
    [GenerateClientEnum]
    [Description("CoordinatesTypesEnum")]
    public enum CoordinatesTypesEnum
    {
        [TranslationKey("CoordinatesTypes_DecimalDegrees")]
        DecimalDegrees = 1,

        [TranslationKey("CoordinatesTypes_DegreeDecimalMinute")]
        DegreeDecimalMinute = 2,

        [TranslationKey("CoordinatesTypes_DegreeMinutesSeconds")]
        DegreeMinutesSeconds = 3,

        [TranslationKey("CoordinatesTypes_UTM")]
        UTM = 4,

        [TranslationKey("CoordinatesTypes_MGRS")]
        MGRS = 5,
    }
}
