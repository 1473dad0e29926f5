/*
 * Material order states, each given an explicit value from 0 to 9, so reordering members leaves
 * their numbers unchanged.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum MaterialOrderState
{
    Reserved = 0,
    Transport = 1,
    Completed = 2,
    OnReturn = 3,
    Returned = 4,
    Pending = 5,
    Approved = 6,
    Handed = 7,
    Denied = 8,
    Delivered = 9
}
