/*
 * Nine layer types numbered 1 to 9; only the first four carry translation keys, all with the
 * HydrantsLayerTypeEnum_ prefix.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum GridLayerTypeEnum
    {
        [TranslationKey("HydrantsLayerTypeEnum_None")]
        None = 1,

        [TranslationKey("HydrantsLayerTypeEnum_File")]
        File = 2,

        [TranslationKey("HydrantsLayerTypeEnum_Url")]
        Url = 3,

        [TranslationKey("HydrantsLayerTypeEnum_ArcGIS")]
        //ArcGIS is a register trademark
        ArcGISOnline = 4,
        /// <summary>
        /// PredefinedMerged and every member after it have no translation key attached.
        /// </summary>
        PredefinedMerged = 5,
        EdasCoordinates = 6,
        LKP = 7,
        Line = 8,
        Polygon = 9
    }
}
