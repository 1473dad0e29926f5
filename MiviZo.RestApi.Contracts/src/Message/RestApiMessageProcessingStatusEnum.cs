/*
 * Lists processing states numbered 1 to 4 in declared order.
 */
namespace MiviZo.RestApi.Contracts.Message
{
    public enum RestApiMessageProcessingStatusEnum
    {
        InProcess = 1,
        Completed,
        Rejected,
        Approved
    }
}
