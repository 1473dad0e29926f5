/*
 * Zoom levels whose enum value is a position, separate from the number given to each Zoom
 * attribute; None is 0 with Zoom(0).
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum ZoomLevelsEnum
{
    /// <summary>
    /// Each translation key is Enum_ZoomLevel_ followed by the member name.
    /// </summary>
    [TranslationKey("Enum_ZoomLevel_None")]
    [Zoom(0)]
    None = 0,

    /// <summary>
    /// Values count up from z100 = 1 while the Zoom numbers follow a 1, 2, 5 step per power of ten;
    /// for example, z1000 is 4 with Zoom(1000), and z20000000 is 17.
    /// </summary>
    [TranslationKey("Enum_ZoomLevel_z100")]
    [Zoom(100)]
    z100 = 1,

    [TranslationKey("Enum_ZoomLevel_z200")]
    [Zoom(200)]
    z200,

    [TranslationKey("Enum_ZoomLevel_z500")]
    [Zoom(500)]
    z500,

    [TranslationKey("Enum_ZoomLevel_z1000")]
    [Zoom(1000)]
    z1000,

    [TranslationKey("Enum_ZoomLevel_z2000")]
    [Zoom(2000)]
    z2000,

    [TranslationKey("Enum_ZoomLevel_z5000")]
    [Zoom(5000)]
    z5000,

    [TranslationKey("Enum_ZoomLevel_z10000")]
    [Zoom(10000)]
    z10000,

    [TranslationKey("Enum_ZoomLevel_z20000")]
    [Zoom(20000)]
    z20000,

    [TranslationKey("Enum_ZoomLevel_z50000")]
    [Zoom(50000)]
    z50000,

    [TranslationKey("Enum_ZoomLevel_z100000")]
    [Zoom(100000)]
    z100000,

    [TranslationKey("Enum_ZoomLevel_z200000")]
    [Zoom(200000)]
    z200000,

    [TranslationKey("Enum_ZoomLevel_z500000")]
    [Zoom(500000)]
    z500000,

    [TranslationKey("Enum_ZoomLevel_z1000000")]
    [Zoom(1000000)]
    z1000000,

    [TranslationKey("Enum_ZoomLevel_z2000000")]
    [Zoom(2000000)]
    z2000000,

    [TranslationKey("Enum_ZoomLevel_z5000000")]
    [Zoom(5000000)]
    z5000000,

    [TranslationKey("Enum_ZoomLevel_z10000000")]
    [Zoom(10000000)]
    z10000000,

    [TranslationKey("Enum_ZoomLevel_z20000000")]
    [Zoom(20000000)]
    z20000000
}
