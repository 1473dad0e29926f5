/*
 * Material request states, explicitly numbered 0 to 3 for client use.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum MaterialRequestState
{
    Open = 0,
    InProgress = 1,
    Declined = 2,
    Completed = 3
}
