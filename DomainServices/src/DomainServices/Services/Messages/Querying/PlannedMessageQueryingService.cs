/*
 * Answers two questions about the planned messages of a mission: which messages a given role
 * should see, paged and with a total count, and whether each active role has any such message.
 * Both paths start from one base filter: the mission, not deleted, and optional text and id
 * limits. Sender rules then apply: a role owns a message when it is the current sender, or when it
 * is the original sender and no current sender is set, and a null sender station matches any
 * department. A quality-manager role, or a radio role while no quality manager is online, also
 * picks up messages whose sender role is not active. Get applies these rules in the database
 * query, while CheckExistence fetches grouped sender combinations once and applies them in memory
 * for each role.
 */
using Common.Extensions;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainModel.Helpers;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Querying;

using MiviZo.Infrastructure.UserSession.Contracts;
using DomainServices.Contracts.Security;
using Microsoft.EntityFrameworkCore.Internal;
using System.Collections.Generic;

/// <summary>
/// Stateless apart from its injected collaborators; each call opens its own shared data context
/// scope for its queries.
/// </summary>
internal class PlannedMessageQueryingService : BaseMessageExistenceQueryingService, IPlannedMessageQueryingService
{
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRoleConfigurationManager roleConfigurationManager;
    private readonly IRepository<PlannedMessage> plannedMessageRepository;

    /// <summary>
    /// The session manager also goes to the base class, whose CheckAccess and GetActiveRolesToCheck
    /// this class calls.
    /// </summary>
    public PlannedMessageQueryingService(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IUserSessionManager userSessionManager,
        IRoleConfigurationManager roleConfigurationManager,
        IRepository<PlannedMessage> plannedMessageRepository)
        : base(userSessionManager)
    {
        this.dataContextProvider = dataContextProvider;
        this.userSessionManager = userSessionManager;
        this.roleConfigurationManager = roleConfigurationManager;
        this.plannedMessageRepository = plannedMessageRepository;
    }

    public async Task<GetMessagesContract> Get(MissionMessagesFilterContract filter)
    {
        if (filter == null)
        {
            throw new ArgumentNullException(nameof(filter));
        }

        // Access is checked before any configuration or message data is read, so a failing check
        // stops the call without querying messages.
        await CheckAccess(filter.RoleId, filter.MissionId);

        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        // Only roles active in the current user's department count as online here; CheckExistence
        // looks at every department instead.
        var activeRoles = await userSessionManager.GetCurrentDepartmentActiveRolesInMission(filter.MissionId, false);
        var activeRolesIds = activeRoles.Select(r => r.RoleId).ToList();
        var isRadioRole = roleConfigurations[filter.RoleId].IsRadio;
        var isQualityManagerRole = roleConfigurations[filter.RoleId].Functions.HasFlag(RoleFunctionEnum.QualityManager);
        // A radio role sees offline senders' messages only while no quality manager is online. For
        // example, if the filter role is radio and a quality-manager role is active in this
        // department, this is true and the radio role gets only its own messages.
        var isQualityManagerRoleOnline = isQualityManagerRole || activeRolesIds.Any(r => roleConfigurations[r].Functions.HasFlag(RoleFunctionEnum.QualityManager));
        var currentUserSession = await userSessionManager.GetCurrentUserSession();

        var predicate = CreateBasePlannedMessageFilterPredicate(filter.MissionId, filter.SearchText, filter.MessageIds);

        // The lambdas capture filter and currentUserSession and are translated into SQL, so these
        // comparisons run in the database.
        Expression<Func<PlannedMessage, bool>> currentSenderPredicate = message =>
                message.CurrentSender.RoleId == filter.RoleId
                && (message.CurrentSender.DepartmentStationId == null || message.CurrentSender.DepartmentStationId == currentUserSession.DepartmentStationId);

        Expression<Func<PlannedMessage, bool>> originalSenderFallbackPredicate = message =>
                message.CurrentSender.RoleId == null
                && message.OriginalSender.RoleId == filter.RoleId
                && (message.OriginalSender.DepartmentStationId == null || message.OriginalSender.DepartmentStationId == currentUserSession.DepartmentStationId);

        // The two sender rules exclude each other through the CurrentSender.RoleId null check, so
        // a message with a current sender is never matched through its original sender.
        var messagesToShowPredicate = PredicateBuilder.Or(currentSenderPredicate, originalSenderFallbackPredicate);

        if (isQualityManagerRole || (!isQualityManagerRoleOnline && isRadioRole))
        {
            // Offline means the sender role is absent from the active role IDs loaded above; the
            // same station rule as for the role's own messages still applies.
            Expression<Func<PlannedMessage, bool>> offlineCurrentSendersPredicate = message =>
                   message.CurrentSender.RoleId != null
                   && !activeRolesIds.Contains(message.CurrentSender.RoleId.Value)
                   && (message.CurrentSender.DepartmentStationId == null || message.CurrentSender.DepartmentStationId == currentUserSession.DepartmentStationId);

            Expression<Func<PlannedMessage, bool>> offlineOriginalSendersFallbackPredicate = message =>
                   message.CurrentSender.RoleId == null
                   && message.OriginalSender.RoleId != null
                   && !activeRolesIds.Contains(message.OriginalSender.RoleId.Value)
                   && (message.OriginalSender.DepartmentStationId == null || message.OriginalSender.DepartmentStationId == currentUserSession.DepartmentStationId);

            messagesToShowPredicate = PredicateBuilder.Or(
                PredicateBuilder.Or(
                    messagesToShowPredicate,
                    offlineCurrentSendersPredicate),
                offlineOriginalSendersFallbackPredicate);
        }

        // The sender rules are ANDed onto the mission, deletion, text and id conditions, so they
        // only narrow the base set.
        predicate = PredicateBuilder.And(
            predicate,
            messagesToShowPredicate);

        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // Skip and Take apply after the newest-first ordering in CreatePlannedMessageQuery, so
            // each page is a slice of that order.
            var plannedMessageQuery = CreatePlannedMessageQuery(predicate)
                .Skip(filter.Skip)
                .Take(filter.Take);

            var plannedMessages = await plannedMessageQuery.ToListAsync();
            // The count reuses the predicate without paging, includes or ordering. For example, 45
            // matches with Skip 20 and Take 20 give 20 messages and a total of 45.
            var totalMessagesCount = await plannedMessageRepository.GetAll().AsNoTracking()
                .Where(predicate)
                .CountAsync();

            return CreateGetMessagesContract(plannedMessages, totalMessagesCount);
        }
    }

    public async Task<List<MessageExistenceForRoleContract>> CheckExistence(
        MessageExistenceFilterContract filter)
    {
        // An empty search text and null ids add no conditions, so every non-deleted message of the
        // mission is a candidate.
        var basePredicate = CreateBasePlannedMessageFilterPredicate(
            filter.MissionId,
            string.Empty,
            null);

        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
            // Roles active in any department count as online, so a quality manager anywhere in the
            // mission disables the radio fallback for all roles.
            var activeRoles = await userSessionManager.GetAnyDepartmentActiveRolesInMission(filter.MissionId, false);
            var activeRolesIds = activeRoles.Select(r => r.RoleId).ToList();
            var activeRolesToCheck = GetActiveRolesToCheck(activeRoles, filter);
            var isRadioRoleOnline = activeRoles.Any(x => roleConfigurations[x.RoleId].IsRadio);
            var isQualityManagerRoleOnline = activeRoles.Any(x => roleConfigurations[x.RoleId].Functions.HasFlag(RoleFunctionEnum.QualityManager));
            // When a quality-manager or radio role is online, rows are not narrowed to the
            // requested roles. Their offline fallback can match messages from any offline role,
            // and that narrowing would drop those rows.
            var rolesWithMessage = await GetRolesWithMessage(basePredicate, isQualityManagerRoleOnline || isRadioRoleOnline, filter);

            var checkResult = new List<MessageExistenceForRoleContract>();

            // One result is added per role to check, in the order GetActiveRolesToCheck returns
            // them.
            foreach (var activeRole in activeRolesToCheck)
            {
                var isRadioRole = roleConfigurations[activeRole.RoleId].IsRadio;
                var isQualityManagerRole = roleConfigurations[activeRole.RoleId].Functions.HasFlag(RoleFunctionEnum.QualityManager);

                // A role has a message when it is the current sender at its own department, or the
                // original sender of a message with no current sender. A null station on the row
                // matches any department, as in the message listing.
                bool hasMessage = rolesWithMessage.Any(x => (x.CurrentSenderRoleId == activeRole.RoleId && (x.CurrentSenderDepartmentStationId == null || x.CurrentSenderDepartmentStationId == activeRole.DepartmentId))
                                                        || ((x.CurrentSenderRoleId == null && x.OriginalSenderRoleId == activeRole.RoleId && (x.OriginalSenderDepartmentStationId == null || x.OriginalSenderDepartmentStationId == activeRole.DepartmentId))));

                // The offline fallback is only tried when the direct check found nothing, since
                // its result could only turn false into true.
                if ((isQualityManagerRole || (!isQualityManagerRoleOnline && isRadioRole)) && !hasMessage)
                {
                    Expression<Func<MessageFromRoleInfoDto, bool>> offlineCurrentSendersPredicate = message =>
                    message.CurrentSenderRoleId != null
                    && !activeRolesIds.Contains(message.CurrentSenderRoleId.Value)
                    && (message.CurrentSenderDepartmentStationId == null || message.CurrentSenderDepartmentStationId == activeRole.DepartmentId);

                    Expression<Func<MessageFromRoleInfoDto, bool>> offlineOriginalSendersFallbackPredicate = message =>
                   message.CurrentSenderRoleId == null
                   && message.OriginalSenderRoleId != null
                   && !activeRolesIds.Contains(message.OriginalSenderRoleId.Value)
                   && (message.OriginalSenderDepartmentStationId == null || message.OriginalSenderDepartmentStationId == activeRole.DepartmentId);

                    // Starting from an always-false predicate makes the combined OR match exactly
                    // the two offline cases.
                    Expression<Func<MessageFromRoleInfoDto, bool>> predicate = message => false;

                    predicate = PredicateBuilder.Or(
                        PredicateBuilder.Or(
                            predicate,
                            offlineCurrentSendersPredicate),
                        offlineOriginalSendersFallbackPredicate);

                    hasMessage = rolesWithMessage.AsQueryable().Where(predicate).Any(); // as in previous, but not request DB.
                }

                checkResult.Add(new MessageExistenceForRoleContract
                {
                    MissionId = filter.MissionId,
                    RoleId = activeRole.RoleId,
                    DepartmentStationId = activeRole.DepartmentId,
                    HasMessage = hasMessage
                });
            }

            return checkResult;
        }
    }

    /// <summary>
    /// Builds one contract per message, keeping the newest-first order of the query, and pairs it
    /// with the unpaged total.
    /// </summary>
    private GetMessagesContract CreateGetMessagesContract(
        IEnumerable<PlannedMessage> plannedMessages, int totalCount)
    {
        var messageContracts = plannedMessages
            .Select(m => new MessageContract(m, m.CurrentSender))
            .ToList();

        return new GetMessagesContract
        {
            Messages = messageContracts,
            TotalMessagesCount = totalCount
        };
    }

    /// <summary>
    /// Sender, receiver and message type data are included eagerly because the tracking-free query
    /// returns detached entities that MessageContract reads.
    /// </summary>
    private IQueryable<PlannedMessage> CreatePlannedMessageQuery(Expression<Func<PlannedMessage, bool>> predicate)
    {
        return plannedMessageRepository.GetMany(predicate).AsNoTracking()
            .Include(m => m.OriginalSender)
            .Include(m => m.CurrentSender)
            .Include(m => m.Receivers)
            .Include(m => m.MessageType)
            .OrderByDescending(m => m.DateCreated);
    }

    private async Task<List<MessageFromRoleInfoDto>> GetRolesWithMessage(
        Expression<Func<PlannedMessage, bool>> basePredicate,
        bool forceCheckForAllRoles,
        MessageExistenceFilterContract filter)
    {
        // Messages with neither a current nor an original sender role are dropped, because no role
        // check in CheckExistence can match them.
        var query = plannedMessageRepository.GetAll().AsNoTracking()
                              .Where(basePredicate)
                              .Where(x => x.OriginalSender.RoleId != null || x.CurrentSender.RoleId != null);

        query = FilterMessagesBySenderRole(query, filter, forceCheckForAllRoles);

        // Each row is one distinct combination of current and original sender role and station,
        // with its message count. For example, three messages from one original sender role and
        // station, each with no current sender, collapse into one row with count 3.
        var rolesWithMessage = await query
                    .Select(x => new
                    {
                        MessageId = x.Id,
                        CurrentSenderRoleId = x.CurrentSender.RoleId,
                        CurrentSenderDepartmentStationId = x.CurrentSender.DepartmentStationId,
                        OriginalSenderRoleId = x.OriginalSender.RoleId,
                        OriginalSenderDepartmentStationId = x.OriginalSender.DepartmentStationId
                    })
                    .GroupBy(x => new
                    {
                        CurrentSenderRoleId = x.CurrentSenderRoleId,
                        CurrentSenderDepartmentStationId = x.CurrentSenderDepartmentStationId,
                        OriginalSenderRoleId = x.OriginalSenderRoleId,
                        OriginalSenderDepartmentStationId = x.OriginalSenderDepartmentStationId
                    })
                    .Select(g => new MessageFromRoleInfoDto
                    {
                        CurrentSenderRoleId = g.Key.CurrentSenderRoleId,
                        CurrentSenderDepartmentStationId = g.Key.CurrentSenderDepartmentStationId,
                        OriginalSenderRoleId = g.Key.OriginalSenderRoleId,
                        OriginalSenderDepartmentStationId = g.Key.OriginalSenderDepartmentStationId,
                        MessagesCount = g.Count()
                    })
                    .Where(x => x.MessagesCount > 0)
                    .ToListAsync();

        return rolesWithMessage;
    }

    /// <summary>
    /// Example: mission M, search "fuel" and no ids give: mission is M, not deleted, and text
    /// contains "fuel".
    /// </summary>
    private Expression<Func<PlannedMessage, bool>> CreateBasePlannedMessageFilterPredicate(
        Guid missionId, string searchText, IEnumerable<Guid> messageIds)
    {
        Expression<Func<PlannedMessage, bool>> predicate = message => true;

        predicate = PredicateBuilder.And(predicate, message => message.MissionId == missionId && message.DeleteDate == null);

        // Null, empty or whitespace-only search text adds no text condition.
        if (!string.IsNullOrWhiteSpace(searchText))
        {
            predicate = PredicateBuilder.And(predicate, message => message.Text.Contains(searchText));
        }

        // A null or empty id list adds no id condition, rather than matching nothing.
        if (messageIds?.Any() == true)
        {
            predicate = PredicateBuilder.And(predicate, message => messageIds.Contains(message.Id));
        }

        return predicate;
    }

    /// <summary>
    /// Only a specific-roles filter narrows the rows, and only when forceCheckForAllRoles is false.
    /// A message passes when either its current or its original sender role is listed, which covers
    /// both ownership rules used later.
    /// </summary>
    private IQueryable<PlannedMessage> FilterMessagesBySenderRole(IQueryable<PlannedMessage> messagesQuery, MessageExistenceFilterContract filter, bool forceCheckForAllRoles)
    {
        if (forceCheckForAllRoles)
            return messagesQuery;

        if (filter is MessageExistenceForSpecificRolesFilterContract specificRolesFilter)
        {
            return messagesQuery.Where(x =>
                (x.CurrentSender.RoleId != null && specificRolesFilter.RolesIds.Contains(x.CurrentSender.RoleId)) ||
                (x.OriginalSender.RoleId != null && specificRolesFilter.RolesIds.Contains(x.OriginalSender.RoleId)));
        }

        return messagesQuery;
    }

    // Needed to deserialize db query without anonymous type.
    private class MessageFromRoleInfoDto
    {
        /// <summary>
        /// A null role ID means no sender role is set; a null station ID matches any department in
        /// the ownership checks.
        /// </summary>
        public Guid? CurrentSenderRoleId { get; set; }
        public Guid? CurrentSenderDepartmentStationId { get; set; }
        public Guid? OriginalSenderRoleId { get; set; }
        public Guid? OriginalSenderDepartmentStationId { get; set; }
        public int MessagesCount { get; set; }
    }
}
