/*
 * Builds and runs the message queries behind a role's message list within a mission, and checks
 * per active role whether any matching message exists. Both public methods go through
 * GetQueryPredicate, which ANDs a base filter (from the base class, restricted by category and
 * optionally by view status) with an OR of sender, receiver and creator conditions for the role
 * and department, plus radio-only alternatives. Optional date, type and mission filters are ANDed
 * on. Get uses the finished predicate for a paged DTO list and for a separate total count;
 * CheckExistence builds one predicate per active role and asks only whether a match exists.
 */
using System.Linq.Expressions;

using DomainModel.Entitites.Messages;
using DomainModel.Helpers;

using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Dto.Messages.Querying;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;

using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using Microsoft.EntityFrameworkCore;

using MiviZo.Infrastructure.UserSession.Contracts;

using Common.Enums;
using Common.Enums.EntityEnums;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;

namespace DomainServices.Services.Messages.Querying;

/// <summary>
/// Passes most dependencies straight to BaseMessageQueryingService and keeps relatedMessageService
/// and messageService as its own fields.
/// </summary>
internal class NoteMessageQueryingService(
    IMessageService messageService,
    IRelatedMessageService relatedMessageService,
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    IRepository<Message> messageRepository,
    IUserSessionManager userSessionManager,
    IRoleConfigurationManager roleConfigurationManager,
    IMessageMarkAsNotedValidatorSubservice messageMarkAsNotedValidatorSubservice,
    IMessageProcessingValidatorSubservice messageProcessingValidatorSubservice,
    IMessageForwardingValidationSubservice messageForwardingValidationSubservice,
    IMessageDeletionValidationSubservice messageDeletionValidationSubservice,
    IMessageUpdateSituationReportFlagSubservice messageUpdateSituationReportFlagService,
    IMessageUpdatePressReleaseFlagSubservice messageUpdatePressReleaseFlagService,
    IMessageUpdateNewsMessageFlagSubservice messageUpdateNewsMessageFlagService,
    IMessageDtoLoadingService messageDtoLoadingService,
    IMessageViewStatusCalculationSubservice messageViewStatusCalculationSubservice,
    IRepository<DomainModel.Entitites.Mission> missionRepository)
    : BaseMessageQueryingService(
        messageRepository,
        userSessionManager,
        messageMarkAsNotedValidatorSubservice,
        messageProcessingValidatorSubservice,
        messageForwardingValidationSubservice,
        messageDeletionValidationSubservice,
        messageUpdateSituationReportFlagService,
        messageUpdatePressReleaseFlagService,
        messageUpdateNewsMessageFlagService,
        messageDtoLoadingService,
        roleConfigurationManager,
        dataContextProvider,
        messageViewStatusCalculationSubservice,
        missionRepository), INoteMessageQueryingService
{
    // Used by Get to attach related messages to the DTOs of the loaded page.
    private readonly IRelatedMessageService relatedMessageService = relatedMessageService;
    private readonly IMessageService messageService = messageService;

    // Returns one page of the role's messages together with the total number of matches, so a
    // caller can page through the full result.
    public async Task<GetMessagesContract> Get(MissionMessagesFilterContract filter)
    {
        if (filter == null)
        {
            throw new ArgumentNullException(nameof(filter));
        }

        // The access check runs before any session, role or message data is read.
        await CheckAccess(filter.RoleId, filter.MissionId);

        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        // These active roles span every department in the mission. GetQueryPredicate later narrows
        // them to the session's department.
        var anyDepartmentActiveRolesInMission = await userSessionManager.GetAnyDepartmentActiveRolesInMission(filter.MissionId);

        // With the Any status filter no view-status condition is added, so both viewed and not
        // viewed messages match.
        var queryPredicate = await GetQueryPredicate(filter, currentUserSession.DepartmentStationId, roleConfigurations, anyDepartmentActiveRolesInMission, NoteMessageStatusFilterEnum.Any);

        // Page loading, related-message lookup and the count all run inside one shared data
        // context scope.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // Paging happens on the query built by CreateMessageQuery. For example, Skip 20 and
            // Take 10 returns the 21st to 30th matching messages in that query's order.
            var messageQuery = CreateMessageQuery(queryPredicate)
                .Skip(filter.Skip)
                .Take(filter.Take);

            // The inner call first turns the page into DTOs for filter.RoleId, and the outer call
            // then adds related messages to that list.
            var messages = await relatedMessageService
                .GetRelatedMessagesForMessageListAsync(
                    await messageDtoLoadingService.Load(
                        messageQuery,
                        filter.RoleId));

            // The count applies the same predicate without Skip and Take. If 57 messages match and
            // Take is 10, totalCount is still 57.
            var totalCount = await messageRepository
                .GetAll()
                .AsNoTracking()
                .Where(queryPredicate)
                .CountAsync();

            return await CreateGetMessagesContract(messages, totalCount, filter.RoleId, currentUserSession.DepartmentStationId, filter.MissionId, roleConfigurations);
        }
    }

    // Runs one AnyAsync query per active role returned by GetActiveRolesToCheck and returns one
    // entry per role in that order. An empty role set gives an empty list.
    public async Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter, NoteMessageStatusFilterEnum messageStatusFilter)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
            var anyDepartmentActiveRolesInMission = await userSessionManager.GetAnyDepartmentActiveRolesInMission(filter.MissionId);
            var activeRolesToCheck = GetActiveRolesToCheck(anyDepartmentActiveRolesInMission, filter);

            var checkResult = new List<MessageExistenceForRoleContract>();

            foreach (var activeRole in activeRolesToCheck)
            {
                // FilterMissions and FilterTypes are given as empty lists, so their branches in
                // GetQueryPredicate add nothing. The date bounds are left unset, so no date
                // condition is added either.
                var queryPredicate = await GetQueryPredicate(new MissionMessagesFilterContract
                {
                    MissionId = filter.MissionId,
                    RoleId = activeRole.RoleId,
                    FilterMissions = new List<Guid?>(),
                    FilterTypes = new List<Guid>(),
                }, activeRole.DepartmentId, roleConfigurations, anyDepartmentActiveRolesInMission, messageStatusFilter);

                // AnyAsync only needs to learn whether a single row matches, so no messages are
                // loaded.
                var hasMessage = await messageRepository
                    .GetAll()
                    .AsNoTracking()
                    .Where(queryPredicate)
                    .AnyAsync();

                checkResult.Add(new MessageExistenceForRoleContract { MissionId = filter.MissionId, RoleId = activeRole.RoleId, DepartmentStationId = activeRole.DepartmentId, HasMessage = hasMessage });
            }

            return checkResult;
        }
    }

    // Combines the base predicate with the role-specific predicate using AND. Each optional filter
    // value is ANDed onto the role-specific part only when it is present.
    private async Task<Expression<Func<Message, bool>>> GetQueryPredicate(MissionMessagesFilterContract filter, Guid? departmentId, IDictionary<Guid, RoleConfigurationContract> roleConfigurations, IEnumerable<UserActiveRoleContract> anyDepartmentActiveRolesInMission, NoteMessageStatusFilterEnum messageStatusFilter)
    {
        // The dictionary indexer throws if filter.RoleId has no role configuration entry.
        var isRadio = roleConfigurations[filter.RoleId].IsRadio;
        // When departmentId is null, only active roles that also have a null DepartmentId are
        // kept.
        var activeRoles = anyDepartmentActiveRolesInMission.Where(x => x.DepartmentId == departmentId);
        var idsOfActiveRoles = activeRoles.Select(r => r.RoleId)
            .ToList();

        var basePredicate = await CreateBaseNoteMessageFilterPredicate(filter.MissionId, filter.SearchText, filter.MessageIds, filter.RoleId, filter.IsMultiMission, departmentId, isRadio, messageStatusFilter);
        var additionalPredicate = GetAdditionalPredicate(filter.RoleId, departmentId, isRadio, idsOfActiveRoles);

        // Both date bounds are inclusive against DateInsertedInDatabase.
        if (filter.FilterDateStartDate.HasValue)
            additionalPredicate = additionalPredicate.And(message => filter.FilterDateStartDate <= message.DateInsertedInDatabase);

        if (filter.FilterDateEndDate.HasValue)
            additionalPredicate = additionalPredicate.And(message => filter.FilterDateEndDate >= message.DateInsertedInDatabase);

        // When a type filter is given, messages with no MessageTypeId are excluded.
        if (filter.FilterTypes.Any())
            additionalPredicate = additionalPredicate.And(message => message.MessageTypeId.HasValue && filter.FilterTypes.Contains(message.MessageTypeId.Value));

        // Messages that have a mission must have it in FilterMissions. Messages without a mission
        // match only if their category is Note.
        if (filter.FilterMissions.Any())
            additionalPredicate = additionalPredicate.And(message => (message.MissionId.HasValue ? filter.FilterMissions.Contains(message.MissionId) : message.Category == MessageCategoryEnum.Note && message.MissionId == null));

        return basePredicate.And(additionalPredicate);
    }

    // Takes the predicate built by the base class for mission, search text, ids and multi-mission,
    // then adds category and view-status conditions.
    private async Task<Expression<Func<Message, bool>>> CreateBaseNoteMessageFilterPredicate(Guid missionId, string searchText, List<Guid> messageIds, Guid roleId, bool isMultiMission, Guid? departmentId, bool isRadio, NoteMessageStatusFilterEnum messageStatusFilter)
    {
        var basePredicate = await CreateBaseMessageFilterPredicate(missionId, searchText, messageIds, isMultiMission);
        // only get note messages
        basePredicate = basePredicate.And(message => message.Category == MessageCategoryEnum.Message);

        // Only NotViewed adds a condition here. Any leaves the predicate as it is.
        if (messageStatusFilter == NoteMessageStatusFilterEnum.NotViewed)
        {
            // only get notes that have not been viewed
            basePredicate = basePredicate.And(
                messageViewStatusCalculationSubservice.CreatePredicateForNotViewedNoteMessage(
                    roleId,
                    departmentId,
                    isRadio));
        }

        return basePredicate;
    }

    // A message matches if the role sent it, received it, or created it with no sender role. Each
    // of these conditions accepts a null department on the message as a match for any department.
    private Expression<Func<Message, bool>> GetAdditionalPredicate(Guid roleId, Guid? departmentId, bool isRadio, IEnumerable<Guid> idsOfActiveRoles)
    {
        var predicate = CreateSentByCurrentRoleMessagesPredicatePredicate(roleId, departmentId)
            .Or(CreateReceivedByCurrentRoleMessagesPredicate(roleId, departmentId))
            .Or(CreateCreatedByCurrentRoleMessagesPredicatePredicate(roleId, departmentId));

        // if radio, we need extra messages in the predicate (to support many receiver for radio)
        if (isRadio)
        {
            // extra condition for viewed messages whose receiver role is
            // not one of the active roles of the department
            Expression<Func<Message, bool>> getRadioMessagesForReceiver = message => !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver)
                                                                    && message.Receiver.RoleId.HasValue
                                                                    && !idsOfActiveRoles.Contains(message.Receiver.RoleId.Value)
                                                                    && (message.Receiver.DepartmentStationId == null || message.Receiver.DepartmentStationId == departmentId);

            // extra condition that allows the receiver in the DSP (or the others DSP of others active department)
            // and there is no Role receiver
            Expression<Func<Message, bool>> getRadioMessagesForDepartment = message => message.Receiver.DepartmentStationId.HasValue
                                                                    && message.Receiver.DepartmentStationId == departmentId
                                                                    && message.Receiver.MissionResourceId == null
                                                                    && message.Receiver.OrganogramAreaId == null
                                                                    && message.Receiver.RoleId == null;

            // For radio roles, three more alternatives are ORed in: messages not yet viewed by
            // their receiver whose receiver role is outside the department's active roles;
            // messages addressed only to the department; and non-email messages whose receiver has
            // neither a role nor a department.
            return predicate.Or(getRadioMessagesForReceiver).Or(getRadioMessagesForDepartment).Or(CreatePredicateForResourceOrganogramTextReceiver());
        }

        // not a radio, return as normal data
        return predicate;
    }

    // Matches any non-email receiver with no department station and no role, whatever mission
    // resource or organogram area it has.
    private Expression<Func<Message, bool>> CreatePredicateForResourceOrganogramTextReceiver()
    {
        return message => (message.Receiver.DepartmentStationId == null)
            && (message.Receiver.RoleId == null)
            && !message.Receiver.IsEmail;
    }

    // The department test checks the DepartmentStation navigation for null but compares
    // DepartmentStationId to departmentId.
    private Expression<Func<Message, bool>> CreateSentByCurrentRoleMessagesPredicatePredicate(Guid roleId, Guid? departmentId)
    {
        return message => message.Sender.RoleId == roleId &&
                          ((message.Sender.DepartmentStation == null) || (message.Sender.DepartmentStationId == departmentId));
    }

    // The Sender.RoleId null check keeps this rule from overlapping the sender rule. A message
    // that has a sender role is judged only by its sender.
    private Expression<Func<Message, bool>> CreateCreatedByCurrentRoleMessagesPredicatePredicate(Guid roleId, Guid? departmentId)
    {
        // in some cases a message contains a sender AND a CreatorRoleId. In that case the CreatorRoleId needs to be used to determine if a message is created by (and thus send from) a specific role.
        return message => (message.Sender.RoleId == null) &&
                          ((message.CreatorDepartmentStationId == null) || (message.CreatorDepartmentStationId == departmentId)) &&
                          message.CreatorRoleId == roleId;
    }

    // A receiver with no department station matches the role in any department. Otherwise its
    // department must equal departmentId.
    private Expression<Func<Message, bool>> CreateReceivedByCurrentRoleMessagesPredicate(Guid roleId, Guid? departmentId)
    {
        return message => (message.Receiver.RoleId == roleId) &&
                          ((message.Receiver.DepartmentStationId == null) || (message.Receiver.DepartmentStationId == departmentId));
    }
}
