using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;

namespace DomainServices.Interfaces.Messages.Querying;

/// <summary>
/// Defines operations for querying outgoing messages (MISSION_XXX_MESSAGE where xxx is not STAFF and != NOTE).
/// This service handles live data for outgoing messages with appropriate filtering.
/// </summary>
public interface IOutgoingMessageQueryingService
{
    /// <summary>
    /// Gets a messages for a specific mission with filtering and pagination.
    /// </summary>
    /// <param name="filter">The mission message filter containing search criteria.</param>
    /// <returns>Paginated messages with total count.</returns>
    Task<GetMessagesContract> Get(MissionMessagesFilterContract filter);

    /// <summary>
    /// Checks the existence of outgoing messages for a given mission with filtering.
    /// This method validates that the message is actually an outgoing message.
    /// </summary>
    /// <param name="filter">The message existence filter.</param>
    /// <returns>A list of message status information for roles.</returns>
    Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter);
}
