/*
 * Kinds of change to a map session's viewers and users, numbered 0 to 5.
 */
namespace Enums;

public enum MapSessionChangedTypeEnum
{
    SetMapCurrentViewer = 0,
    ClearMapCurrentViewers = 1,
    ClearMapViewerId = 2,
    SetMapCurrentUser = 3,
    ClearMapCurrentUser = 4,
    UpdateDictinary = 5
}
