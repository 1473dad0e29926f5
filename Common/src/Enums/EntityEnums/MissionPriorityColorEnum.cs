using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The colour of a mission priority: the same eight colours, numbers and RGB values as
/// BasicColorEnum, which the message type colours use.
/// </summary>
public enum MissionPriorityColorEnum
{
    [Color(0, 0, 0)]
    Black = 1,

    [Color(255, 0, 0)]
    Red = 2,

    [Color(0, 0, 255)]
    Blue = 3,

    [Color(255, 255, 0)]
    Yellow = 4,

    [Color(0, 255, 0)]
    Green = 5,

    [Color(153, 102, 51)]
    Brown = 6,

    [Color(255, 160, 0)]
    Orange = 7,

    [Color(255, 0, 255)]
    Pink = 8,
}
