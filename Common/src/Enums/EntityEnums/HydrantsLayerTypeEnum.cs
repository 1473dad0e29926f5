/*
 * Six layer types numbered 1 to 6, all but PredefinedMerged with translation keys. Names shared
 * with GridLayerTypeEnum carry different integers here, such as File at 3 against 2, so the same
 * name does not mean the same number.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum HydrantsLayerTypeEnum
    {
        [TranslationKey("HydrantsLayerTypeEnum_None")]
        None = 1,

        [TranslationKey("HydrantsLayerTypeEnum_OpenFireMap")]
        OpenFireMap = 2,

        [TranslationKey("HydrantsLayerTypeEnum_File")]
        File = 3,

        [TranslationKey("HydrantsLayerTypeEnum_Url")]
        Url = 4,

        [TranslationKey("HydrantsLayerTypeEnum_ArcGIS")]
        //ArcGIS is a register trademark
        ArcGISOnline = 5,
        PredefinedMerged = 6
    }
}
