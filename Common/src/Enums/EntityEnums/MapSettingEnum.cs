/*
 * Only FavouriteBasemap is numbered explicitly, so LayerAsBasemap is 2 and OfflineFileAsBasemap is
 * 3.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapSettingEnum
{
    FavouriteBasemap = 1,
    LayerAsBasemap,
    OfflineFileAsBasemap
}
