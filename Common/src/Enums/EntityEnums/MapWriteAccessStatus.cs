/*
 * Defines Denied as 1 and Allowed as 2, then AwaitingConfirmation and
 * AlreadyProcessingOtherRequest as 3 and 4. Unlike MapStreamAccessStatus, Denied here is not 0.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapWriteAccessStatus
{
    Denied = 1,
    Allowed = 2,
    AwaitingConfirmation = 3,
    AlreadyProcessingOtherRequest = 4
}
