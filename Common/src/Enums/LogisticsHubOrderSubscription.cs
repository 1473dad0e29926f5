/*
 * All comes first here, so numbers differ from MaterialOrderState: Reserved is 1 here but 0 there.
 */
using Common.Attributes;

namespace Enums;

[GenerateClientEnum]
public enum LogisticsHubOrderSubscription
{
    All,
    Reserved,
    Transport,
    Completed,
    OnReturn,
    Returned,
    Pending,
    Approved,
    Handed,
    Canceled,
    Delivered
}
