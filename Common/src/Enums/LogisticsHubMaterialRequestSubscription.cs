/*
 * Open through Completed match MaterialRequestState's numbers 0 to 3, and All adds 4.
 */
using Common.Attributes;

namespace Enums;

[GenerateClientEnum]
public enum LogisticsHubMaterialRequestSubscription
{
    Open,
    InProgress,
    Declined,
    Completed,
    All
}
