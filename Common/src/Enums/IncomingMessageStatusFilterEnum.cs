/*
 * Incoming message filter values numbered 1 to 6, with Any as 4 among the statuses.
 */
namespace Common.Enums
{
    public enum IncomingMessageStatusFilterEnum
    {
        NotViewed = 1,
        Opened = 2,
        Processed = 3,
        Any = 4,
        NotArchived = 5,
        Deleted = 6
    }
}
