using Common.Enums;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;

namespace DomainServices.Interfaces.Messages.Querying;

/// <summary>
/// Defines operations for querying note messages (MISSION_NOTE_MESSAGE).
/// This service handles only note messages with MessageType.NOTE.
/// </summary>
public interface INoteMessageQueryingService
{
    /// <summary>
    /// Gets note messages for a specific mission with filtering and pagination.
    /// </summary>
    /// <param name="filter">The mission message filter containing search criteria.</param>
    /// <returns>Paginated mission messages with total count.</returns>
    Task<GetMessagesContract> Get(MissionMessagesFilterContract filter);

    /// <summary>
    /// Checks the existence of note messages for a given mission with filtering.
    /// This method validates that the message is actually a note message.
    /// </summary>
    /// <param name="filter">The message existence filter.</param>
    /// <param name="messageStatusFilter">Note message status filter.</param>
    /// <returns>A list of message status information for roles.</returns>
    Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter, NoteMessageStatusFilterEnum messageStatusFilter);
}
