using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;

namespace DomainServices.Interfaces.Messages.Querying;

/// <summary>
/// Defines operations for querying planned outgoing messages (MISSION_PLANNED_MESSAGE).
/// This service handles planned message data with appropriate filtering.
/// </summary>
public interface IPlannedMessageQueryingService
{
    /// <summary>
    /// Gets a messages for a specific mission with filtering and pagination.
    /// </summary>
    /// <param name="filter">The mission message filter containing search criteria.</param>
    /// <returns>Paginated planned messages with total count.</returns>
    Task<GetMessagesContract> Get(MissionMessagesFilterContract filter);

    /// <summary>
    /// Checks the existence of planned messages for a given mission with filtering.
    /// This method validates that the message is actually a planned message.
    /// </summary>
    /// <param name="filter">The message existence filter.</param>
    /// <returns>A list of message status information for roles.</returns>
    Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter);
}
