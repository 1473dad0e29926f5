using Common.Enums;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;

namespace DomainServices.Interfaces.Messages.Querying;

/// <summary>
/// Defines operations for querying incoming messages (MISSION_XXX_MESSAGE where xxx is not STAFF and != NOTE).
/// This service handles live data for incoming messages with appropriate filtering.
/// </summary>
public interface IIncomingMessageQueryingService
{
    /// <summary>
    /// Gets a messages for a specific mission with filtering and pagination.
    /// </summary>
    /// <param name="filter">The mission message filter containing search criteria.</param>
    /// <returns>Paginated messages with total count.</returns>
    Task<GetMessagesContract> Get(MissionMessagesFilterContract filter);

    /// <summary>
    /// Checks the existence of incoming messages for a given mission with filtering.
    /// This method validates that the message is actually an incoming message.
    /// </summary>
    /// <param name="filter">The message existence filter.</param>
    /// <param name="messageStatusFilter">Message status filter.</param>
    /// <returns>A list of message status information for roles.</returns>
    Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter, IncomingMessageStatusFilterEnum messageStatusFilter);
}
