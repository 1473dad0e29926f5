/*
 * Lists message states numbered 1 to 11 in declared order.
 */
namespace MiviZo.RestApi.Contracts.Message
{
    public enum RestApiMessageStatusEnum
    {
        Unopen = 1,
        Open = 2, 
        InProgress, 
        Completed, 
        Forwarded, 
        Unread,
        ProcessedRemoved,
        Sending,
        Sent,
        NotSent,
        Invalid,
        /// <summary>
        /// Unknown is set apart at 100, away from the others.
        /// </summary>
        Unknown = 100
    }
}
