/*
 * Numbers nineteen layout kinds from 1 to 19 with no attributes. None is 18, so default(Layout) is
 * 0 and matches no member.
 */
namespace Common.Enums.EntityEnums;

public enum Layout
{
    Group = 1,
    User = 2,
    Web = 3,
    File = 4,

    Objects = 5,
    PortalLayout = 6,
    BaseMap = 7,
    Offline = 8,
    PartialBasemap = 9,
    WebGroup = 10,

    OfflineFromAdm = 11,
    WebFromAdm = 12,

    StreamMap = 13,
    ShapeFiles = 14,
    KMLHydrants = 15,
    WMSHydrants = 16,
    Layer = 17,
    None = 18,
    OnMapsChild = 19
}
