/*
 * Kinds of synchronized simulation item, where Unknown is 1 though listed last and no member is 0.
 */
namespace Enums;

public enum SyncSimulationItemTypeEnum
{
    Weather = 2,
    Timer = 3,
    Message = 4,
    Event = 5,
    Information = 6,
    Unknown = 1
}
