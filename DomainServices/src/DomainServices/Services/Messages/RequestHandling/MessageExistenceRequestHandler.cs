/*
 * Handles one message-existence request by running existence queries and pushing their results to
 * clients as change events; the handler's own return value carries no query data. A request
 * without a mission queries external messages for the request's site twice, once for any status
 * and once for not-viewed ones. A request with a mission sends a per-status event and then a
 * per-kind event for that mission. When it names a user who changed roles, the handler builds a
 * snapshot of the mission's active roles by category. It compares that snapshot with the one saved
 * in the history provider, may send a role-change event, and then replaces the saved snapshot.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Contracts.Messages.MessageExistence.ChangeEvents;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;

namespace DomainServices.Services.Messages.RequestHandling;

internal class MessageExistenceRequestHandler(
    IIncomingMessageQueryingService incomingMessageQueryingService,
    IOutgoingMessageQueryingService outgoingMessageQueryingService,
    IPlannedMessageQueryingService plannedMessageQueryingService,
    IExternalMessageQueryingService externalMessageWithoutMissionQueryingService,
    INoteMessageQueryingService noteMessageQueryingService,
    IMessageExistenceClientNotifier messageExistenceClientNotifier,
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    IUserSessionManager userSessionManager,
    IRoleConfigurationManager roleConfigurationManager,
    IActiveRoleInMissionHistoryProvider activeRoleInMissionHistoryProvider) : IJobItemHandler<MessageExistenceRequestDto, MessageExistenceResultDto>
{
    private readonly IIncomingMessageQueryingService incomingMessageQueryingService = incomingMessageQueryingService;
    private readonly IOutgoingMessageQueryingService outgoingMessageQueryingService = outgoingMessageQueryingService;
    private readonly IPlannedMessageQueryingService plannedMessageQueryingService = plannedMessageQueryingService;
    /// <summary>
    /// Only the no-mission path reads this service, and it queries by site instead of by mission.
    /// </summary>
    private readonly IExternalMessageQueryingService externalMessageWithoutMissionQueryingService = externalMessageWithoutMissionQueryingService;
    private readonly INoteMessageQueryingService noteMessageQueryingService = noteMessageQueryingService;
    private readonly IMessageExistenceClientNotifier messageExistenceClientNotifier = messageExistenceClientNotifier;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider = dataContextProvider;
    private readonly IUserSessionManager userSessionManager = userSessionManager;
    private readonly IRoleConfigurationManager roleConfigurationManager = roleConfigurationManager;
    private readonly IActiveRoleInMissionHistoryProvider activeRoleInMissionHistoryProvider = activeRoleInMissionHistoryProvider;

    /// <summary>
    /// Every step is awaited in turn, so events go out in a fixed order, and an exception from a
    /// query or notifier stops the remaining steps. Success is always true when the method returns.
    /// </summary>
    public async Task<MessageExistenceResultDto> Handle(MessageExistenceRequestDto request)
    {
        if (!request.MissionId.HasValue)
        {
            // Each call queries and then notifies before the next starts, so the any-status event
            // is sent before the not-viewed one.
            await CheckExternalMessageWithoutMissionExistence(request, IncomingMessageStatusFilterEnum.Any);
            await CheckExternalMessageWithoutMissionExistence(request, IncomingMessageStatusFilterEnum.NotViewed);
        }
        else
        {
            // The filter carries only the mission, so both mission queries below see the same
            // scope.
            var filter = new MessageExistenceFilterContract { MissionId = request.MissionId.Value };

            await CheckMessageExistenceWithStatus(filter, request);
            await CheckMessageExistence(filter, request);

            // The role-change check runs only after both existence events for the mission have
            // been sent.
            if (request.IdOfUserdWhoChangedActiveRoleInMission.HasValue)
            {
                await HandleActiveRoleInMissionChange(request.MissionId.Value, request.IdOfUserdWhoChangedActiveRoleInMission.Value);
            }
        }

        return new MessageExistenceResultDto { Success = true };
    }

    /// <summary>
    /// Makes four queries one after another and sends them as a single event. Three are
    /// incoming-message statuses and one is not-viewed notes.
    /// </summary>
    private async Task CheckMessageExistenceWithStatus(MessageExistenceFilterContract filter, MessageExistenceRequestDto request)
    {
        var incomingNotViewed = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.NotViewed);
        var incomingOpened = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.Opened);
        var incomingProcessed = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.Processed);
        var noteNotViewed = await noteMessageQueryingService.CheckExistence(filter, NoteMessageStatusFilterEnum.NotViewed);

        await messageExistenceClientNotifier.Notify(new MessageExistenceWithStatusChangeEvent
        {
            ActionType = ActionTypeEnum.Update,
            Result = new MessageExistenceWithStatusContract
            {
                IncomingNotViewed = incomingNotViewed,
                IncomingOpened = incomingOpened,
                IncomingProcessed = incomingProcessed,
                NoteNotViewed = noteNotViewed
            }
        });
    }

    private async Task CheckMessageExistence(MessageExistenceFilterContract filter, MessageExistenceRequestDto request)
    {
        var incomingResult = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.Any);
        var outgoingResult = await outgoingMessageQueryingService.CheckExistence(filter);
        var plannedResult = await plannedMessageQueryingService.CheckExistence(filter);
        // Notes are counted here by the Delivered status, whereas the per-status event above uses
        // NotViewed for notes.
        var noteResult = await noteMessageQueryingService.CheckExistence(filter, NoteMessageStatusFilterEnum.Delivered);

        await messageExistenceClientNotifier.Notify(new MessageExistenceChangeEvent
        {
            ActionType = ActionTypeEnum.Update,
            Result = new MessageExistenceContract
            {
                Incoming = incomingResult,
                Outgoing = outgoingResult,
                Planned = plannedResult,
                Note = noteResult
            }
        });
    }

    private async Task CheckExternalMessageWithoutMissionExistence(MessageExistenceRequestDto request, IncomingMessageStatusFilterEnum messageStatusFilter)
    {
        // Each returned item is copied field by field into a role contract, and ToList runs the
        // projection once before any notify.
        var messageStatusesCheckResult = await externalMessageWithoutMissionQueryingService.CheckExistence(request.SiteId, messageStatusFilter);

        var result = messageStatusesCheckResult
            .Select(x => new MessageExistenceForRoleContract
            {
                HasMessage = x.HasMessage,
                DepartmentStationId = x.DepartmentStationId,
                MissionId = x.MissionId,
                RoleId = x.RoleId,
            })
            .ToList();

        // Only Any and NotViewed map to an event type, and Handle passes only those two. Any other
        // value throws after the query has already run, and nothing is sent.
        switch (messageStatusFilter)
        {
            case IncomingMessageStatusFilterEnum.Any:
                await messageExistenceClientNotifier.Notify(new ExternalMessageWithoutMissionExistenceChangeEvent { ActionType = ActionTypeEnum.Update, Result = result });
                break;
            case IncomingMessageStatusFilterEnum.NotViewed:
                await messageExistenceClientNotifier.Notify(new NotViewedExternalMessageWithoutMissionExistenceChangeEvent { ActionType = ActionTypeEnum.Update, Result = result });
                break;
            default:
                throw new NotSupportedException("Not supported IncomingMessageStatusFilterEnum value.");
        }
    }

    private async Task<ActiveRolesInfoContract> GetActiveRolesInfo(Guid missionId)
    {
        // The using declaration disposes the shared data-context scope when the method ends, so
        // both lookups below run inside it.
        using var dataContext = dataContextProvider.CreateSharedDataContextScope();
        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        // allowResources is false, so resource roles are left out.
        var activeRoles = await userSessionManager.GetAnyDepartmentActiveRolesInMission(missionId, allowResources: false);

        // Получаем ID активных ролей
        var idsOfActiveRoles = activeRoles
            .Select(r => r.RoleId)
            .ToList();
        // Проверяем наличие определённых типов ролей
        var idsOfActiveRadioRoles = activeRoles
            .Where(x => roleConfigurations[x.RoleId].IsRadio)
            .Select(x => x.RoleId)
            .ToList();

        var idsOfActiveQualityManagerRoles = activeRoles
            .Where(x => roleConfigurations[x.RoleId].IsQualityManager)
            .Select(x => x.RoleId)
            .ToList();

        var idsOfActiveAssistantRoles = activeRoles
            .Where(x => roleConfigurations[x.RoleId].IsAssistant)
            .Select(x => x.RoleId)
            .ToList();
        var idsOfActiveIncomingMailMonitoringRoles = activeRoles
            .Where(x => roleConfigurations[x.RoleId].IsIncomingMailMonitoring)
            .Select(x => x.RoleId)
            .ToList();

        // Собираем информацию об активных ролях
        return new ActiveRolesInfoContract
        {
            IdsOfActiveRoles = idsOfActiveRoles,
            IdsOfActiveRadioRoles = idsOfActiveRadioRoles,
            IdsOfActiveAssistantRoles = idsOfActiveAssistantRoles,
            IdsOfActiveQualityManagerRoles = idsOfActiveQualityManagerRoles,
            IdsOfActiveIncomingMailMonitoringRoles = idsOfActiveIncomingMailMonitoringRoles
        };
    }

    private async Task HandleActiveRoleInMissionChange(Guid missionId, Guid idOfUserWhoChangedActiveRoleInMission)
    {
        // Order matters: the current snapshot is built before the saved one is read. The new
        // snapshot is saved only after the comparison, so the next request compares against this
        // one.
        var currentRolesInfo = await GetActiveRolesInfo(missionId);
        var previousRolesInfo = activeRoleInMissionHistoryProvider.Get(missionId);

        // Проверяем изменения ролей
        if (HasRoleChanges(currentRolesInfo, previousRolesInfo))
        {
            // The event carries the full list of active role ids, not only the categories that
            // were compared.
            await messageExistenceClientNotifier.Notify(
                new ActiveRoleInMissionChangeEvent(missionId, idOfUserWhoChangedActiveRoleInMission, currentRolesInfo.IdsOfActiveRoles.ToList()));
        }

        // Сохраняем текущее состояние
        activeRoleInMissionHistoryProvider.Save(missionId, currentRolesInfo);
    }

    /// <summary>
    /// Reports a change whenever the current snapshot has any quality-manager, assistant or radio
    /// role, even if nothing differs from before. For example, current radio [A] with previous
    /// radio [A] gives true. Current empty with previous radio [A] also gives true, because the
    /// lists differ. Both empty gives false.
    /// </summary>
    private static bool HasRoleChanges(ActiveRolesInfoContract current, ActiveRolesInfoContract previous)
    {
        return HasActiveRoles(current) || !AreRoleListsEqual(current, previous);
    }

    /// <summary>
    /// Null-conditional access makes a null snapshot or list count as having no roles. Only these
    /// three lists are read; IdsOfActiveRoles and IdsOfActiveIncomingMailMonitoringRoles are not.
    /// </summary>
    private static bool HasActiveRoles(ActiveRolesInfoContract rolesInfo)
    {
        return rolesInfo?.IdsOfActiveQualityManagerRoles?.Any() == true ||
               rolesInfo?.IdsOfActiveAssistantRoles?.Any() == true ||
               rolesInfo?.IdsOfActiveRadioRoles?.Any() == true;
    }

    /// <summary>
    /// Compares the same three categories pairwise, and a null snapshot on either side is treated
    /// as all-empty lists. The first unequal pair ends the check.
    /// </summary>
    private static bool AreRoleListsEqual(ActiveRolesInfoContract current, ActiveRolesInfoContract previous)
    {
        return AreCollectionsEqual(current?.IdsOfActiveQualityManagerRoles, previous?.IdsOfActiveQualityManagerRoles) &&
               AreCollectionsEqual(current?.IdsOfActiveAssistantRoles, previous?.IdsOfActiveAssistantRoles) &&
               AreCollectionsEqual(current?.IdsOfActiveRadioRoles, previous?.IdsOfActiveRadioRoles);
    }

    /// <summary>
    /// Null is treated as empty, and both sides are sorted, so order does not matter but duplicates
    /// do. [B, A] equals [A, B], while [A, A] differs from [A]. Null equals an empty list.
    /// </summary>
    private static bool AreCollectionsEqual(IEnumerable<Guid> first, IEnumerable<Guid> second)
    {
        return (first ?? Enumerable.Empty<Guid>()).OrderBy(x => x)
            .SequenceEqual((second ?? Enumerable.Empty<Guid>()).OrderBy(x => x));
    }
}
