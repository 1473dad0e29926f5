namespace DomainServices.Interfaces.Messages.RequestHandling;

/// <summary>
/// Queues receiver and sender refresh requests; it does not compute the receivers itself.
/// </summary>
internal interface IAvailableMessageReceiversAndSendersRequestAdder
{
    /// <summary>
    /// Adds request for available message receivers and senders for all active missions.
    /// </summary>
    /// <returns>Task</returns>
    Task AddForAllActiveMissions();
}
