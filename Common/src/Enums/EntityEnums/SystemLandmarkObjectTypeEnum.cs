/*
 * Five system landmark object kinds, numbered 1 to 5. Only the first three carry translation keys;
 * Resource and AidWarehouse have none.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum SystemLandmarkObjectTypeEnum
    {
        [TranslationKey("SystemLandmarkObjectTypeEnum_Hospital")]
        Hospital = 1,

        [TranslationKey("SystemLandmarkObjectTypeEnum_Station")]
        Station = 2,

        [TranslationKey("SystemLandmarkObjectTypeEnum_Other")]
        Other = 3,

        Resource = 4,

        AidWarehouse = 5
    }
}
