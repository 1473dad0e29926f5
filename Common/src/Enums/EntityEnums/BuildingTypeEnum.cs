/*
 * Classifies buildings as hospital or station, each with its own translation key, numbered from 1.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum BuildingTypeEnum
    {
        [TranslationKey("BuildingTypeEnum_Hospital")]
        Hospital = 1,

        [TranslationKey("BuildingTypeEnum_Station")]
        Station = 2,
    }
}
