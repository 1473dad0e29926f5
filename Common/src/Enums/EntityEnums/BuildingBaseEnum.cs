/*
 * Holds the single building base symbol, tagged with a Range attribute but no Rect attribute.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [Base]
    public enum BuildingBaseEnum
    {

        [Tab]
        [Range(160, 130f, 311f, 162f)]
        [TranslationKey("SE_building")]
        [Image("se_110_building")]
        Building = 1,

    }
}
