using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.MessageExistence;
using System.Linq.Expressions;

namespace DomainServices.Interfaces.Messages.Querying;

/// <summary>
/// Defines operations for querying information about external messages (MISSION_STAFF_MESSAGE).
/// This service validates that messages are external and coordinate information categories.
/// </summary>
public interface IExternalMessageQueryingService
{
    /// <summary>
    /// Checks the existence of external coordination messages by mission ID.
    /// Combines messages from both agency and cross-agency sources.
    /// </summary>
    /// <param name="siteId">The site identifier.</param>
    /// <param name="messageStatusFilter">Message status filter.</param>
    /// <param name="activeMissionId">The active mission identifier for filtering external messages (optional).</param>
    /// <returns>A combined list of mission message existence information for roles from both agency and cross-agency sources.</returns>
    Task<List<MessageExistenceForRoleContract>> CheckExistence(Guid siteId, IncomingMessageStatusFilterEnum messageStatusFilter, Guid? activeMissionId = null);

    /// <summary>
    /// Checks the existence of external coordination messages using the provided filter.
    /// Combines messages from both agency and cross-agency sources.
    /// </summary>
    /// <param name="filter">The message existence filter.</param>
    /// <param name="messageStatusFilter">Message status filter.</param>
    /// <returns>A combined list of mission message existence information for roles from both agency and cross-agency sources.</returns>
    Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter, IncomingMessageStatusFilterEnum messageStatusFilter);

    /// <summary>
    /// Builds a filter expression over messages instead of running a query, so callers can combine
    /// it with further conditions before it reaches the database.
    /// </summary>
    Task<Expression<Func<Message, bool>>> CreatePredicate(Guid? missionId,
        string searchText,
        List<Guid> messageIds,
        IncomingMessageStatusFilterEnum messageStatusFilter,
        bool includeWithoutParentIdAndInMission,
        bool includeMessagesNotInMission,
        Guid? departmentStationId);
}
