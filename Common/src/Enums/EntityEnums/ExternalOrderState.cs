/*
 * Lifecycle states of an external order, explicitly numbered 0 to 2.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum ExternalOrderState
{
    Open = 0,
    Ordered = 1,
    Delivered = 2,
}
