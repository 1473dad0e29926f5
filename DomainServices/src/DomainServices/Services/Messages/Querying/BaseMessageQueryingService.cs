/*
 * Builds the shared filtering, querying and response-shaping steps that derived message query
 * services use. A caller first gets a filter predicate from CreateBaseMessageFilterPredicate,
 * which it can narrow with the open or completed status predicates. It then passes the predicate
 * to CreateMessageQuery to get an untracked, ordered query with sender and receiver loaded. After
 * MessageDto objects are loaded, CreateGetMessagesContract turns them into contracts by asking the
 * injected validator subservices what the acting role may do with each message.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainModel;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using System.Linq.Expressions;
using DomainServices.Security.Sessions;
using DomainModel.Helpers;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages.Querying;
using Microsoft.EntityFrameworkCore;
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Security.Roles;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Messages.Querying;

/// <summary>
/// Inherits from the existence querying base, which receives the user session manager; that
/// inherited userSessionManager is used below to read active roles.
/// </summary>
public abstract class BaseMessageQueryingService : BaseMessageExistenceQueryingService
{
    /// <summary>
    /// Protected fields are open to derived services, while the private validator and flag
    /// subservices are reached only through CreateGetMessagesContract.
    /// </summary>
    protected readonly IRepository<Message> messageRepository;
    protected readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    protected readonly IRoleConfigurationManager roleConfigurationManager;
    protected readonly IMessageDtoLoadingService messageDtoLoadingService;
    protected readonly IMessageViewStatusCalculationSubservice messageViewStatusCalculationSubservice;
    protected readonly IRepository<Mission> missionRepository;

    private readonly IMessageMarkAsNotedValidatorSubservice messageMarkAsNotedValidatorSubservice;
    private readonly IMessageProcessingValidatorSubservice messageProcessingValidatorSubservice;
    private readonly IMessageForwardingValidationSubservice messageForwardingValidationSubservice;
    private readonly IMessageDeletionValidationSubservice messageDeletionValidationSubservice;
    private readonly IMessageUpdateSituationReportFlagSubservice messageUpdateSituationReportFlagService;
    private readonly IMessageUpdatePressReleaseFlagSubservice messageUpdatePressReleaseFlagService;
    private readonly IMessageUpdateNewsMessageFlagSubservice messageUpdateNewsMessageFlagService;

    public BaseMessageQueryingService(
        IRepository<Message> messageRepository,
        IUserSessionManager userSessionManager,
        IMessageMarkAsNotedValidatorSubservice messageMarkAsNotedValidatorSubservice,
        IMessageProcessingValidatorSubservice messageProcessingValidatorSubservice,
        IMessageForwardingValidationSubservice messageForwardingValidationSubservice,
        IMessageDeletionValidationSubservice messageDeletionValidationSubservice,
        IMessageUpdateSituationReportFlagSubservice messageUpdateSituationReportFlagService,
        IMessageUpdatePressReleaseFlagSubservice messageUpdatePressReleaseFlagService,
        IMessageUpdateNewsMessageFlagSubservice messageUpdateNewsMessageFlagService,
        IMessageDtoLoadingService messageDtoLoadingService,
        IRoleConfigurationManager roleConfigurationManager,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IMessageViewStatusCalculationSubservice messageViewStatusCalculationSubservice,
        IRepository<Mission> missionRepository
    ) : base(userSessionManager)
    {
        this.messageRepository = messageRepository;
        this.messageMarkAsNotedValidatorSubservice = messageMarkAsNotedValidatorSubservice;
        this.messageProcessingValidatorSubservice = messageProcessingValidatorSubservice;
        this.messageForwardingValidationSubservice = messageForwardingValidationSubservice;
        this.messageDeletionValidationSubservice = messageDeletionValidationSubservice;
        this.messageUpdateSituationReportFlagService = messageUpdateSituationReportFlagService;
        this.messageUpdatePressReleaseFlagService = messageUpdatePressReleaseFlagService;
        this.messageUpdateNewsMessageFlagService = messageUpdateNewsMessageFlagService;
        this.messageDtoLoadingService = messageDtoLoadingService;
        this.roleConfigurationManager = roleConfigurationManager;
        this.dataContextProvider = dataContextProvider;
        this.messageViewStatusCalculationSubservice = messageViewStatusCalculationSubservice;
        this.missionRepository = missionRepository;
    }

    /// <summary>
    /// Returns an expression instead of running a query, so callers can add more conditions before
    /// passing it to CreateMessageQuery. With showEmptyMessages false, messages with null or empty
    /// text are dropped. Hidden messages are excluded whatever the flag, because the later clauses
    /// test status on their own.
    /// </summary>
    protected async Task<Expression<Func<Message, bool>>> CreateBaseMessageFilterPredicate(
        Guid? missionId,
        string searchText,
        List<Guid> messageIds,
        bool isMultiMission,
        bool showEmptyMessages = false
    )
    {
        // Base condition: always filter out messages with the specified statuses
        Expression<Func<Message, bool>> predicate =
            message => (showEmptyMessages || (!String.IsNullOrEmpty(message.Text) && message.Status != MessageStatusEnum.Hidden)) &&
                       message.Status != MessageStatusEnum.Hidden &&
                       message.Status != MessageStatusEnum.Hidden;

        // Without a mission id, messages from every mission pass this step.
        if (missionId.HasValue)
        {
            Expression<Func<Message, bool>> missionPredicate = CreateMessageInMissionPredicate(missionId.Value);

            // Example: a parent P with children C1 and C2 gives a filter that matches a message
            // whose MissionId or RelatedMissionId equals P, C1 or C2. Only the direct children
            // listed on the loaded mission are added.
            if (isMultiMission)
            {
                var mission = await missionRepository.GetSingleByIdAsync(missionId.Value);

                // An unknown mission id, or a mission with no loaded children, leaves only the
                // parent condition.
                if (mission?.ChildMissions != null)
                {
                    foreach (var child in mission.ChildMissions)
                    {
                        missionPredicate = missionPredicate.Or(message => message.MissionId == child.Id || message.RelatedMissionId == child.Id);
                    }
                }
            }

            predicate = predicate.And(missionPredicate);
        }

        // Null, empty or whitespace-only search text adds no text condition; otherwise the text is
        // matched as a substring.
        if (!String.IsNullOrWhiteSpace(searchText))
        {
            predicate = predicate.And(message => message.Text.Contains(searchText));
        }

        // A null or empty id list means no restriction by id, not an empty result.
        if (messageIds is { Count: > 0 })
        {
            predicate = predicate.And(message => messageIds.Contains(message.Id));
        }

        return predicate;
    }

    /// <summary>
    /// Permissions that depend only on the role are fetched once before the loop. Per-message
    /// checks run for each DTO in input order, so the contracts keep the order of messages.
    /// </summary>
    protected async Task<GetMessagesContract> CreateGetMessagesContract(
        IEnumerable<MessageDto> messages,
        int totalCount,
        Guid roleId,
        Guid? departmentStationId,
        Guid? missionId,
        IDictionary<Guid, RoleConfigurationContract> roleConfigurations
    )
    {
        var canUpdatePressRelease = await messageUpdatePressReleaseFlagService.CanUpdateFlag(roleId);
        var canUpdateSituationReport = await messageUpdateSituationReportFlagService.CanUpdateFlag(roleId);
        var canUpdateNewsMessageFlag = await messageUpdateNewsMessageFlagService.CanUpdateFlag(roleId);
        // roleConfigurations must hold an entry for roleId and for every active role found below,
        // or the indexer throws.
        var roleConfiguration = roleConfigurations[roleId];
        var isRadio = roleConfiguration.IsRadio;
        var isQualityManager = roleConfiguration.IsQualityManager;
        var isAssistant = roleConfiguration.IsAssistant;
        var isIncomingMailMonitoring = roleConfiguration.IsIncomingMailMonitoring;

        // Without a mission there are no active roles, so isQualityManagerOnline is false and
        // forwarding is judged as if no quality manager were active.
        var activeRoles = missionId != null ? await userSessionManager.GetCurrentDepartmentActiveRolesInMission(missionId.Value, false) : [];
        var isQualityManagerOnline = activeRoles.Any(x => roleConfigurations[x.RoleId].IsQualityManager);

        var messageContracts = new List<MessageContract>();

        foreach (var message in messages)
        {
            var canForwardMessage = messageForwardingValidationSubservice.CanForwardMessage(
                message,
                isQualityManager,
                isAssistant,
                isRadio,
                isQualityManagerOnline,
                isIncomingMailMonitoring
            );

            // Deletion is decided from category, mission and the incoming mail monitoring flag
            // only, not from the other role flags.
            var canDeleteMessage = messageDeletionValidationSubservice.CanDeleteMessage(
                message.Entity.Category,
                message.Entity.MissionId,
                isIncomingMailMonitoring
            );

            // The view state is computed per message from its stored view status and the creator,
            // receiver and sender roles and stations, compared against the acting role and
            // station.
            var isViewedByRole = messageViewStatusCalculationSubservice.IsViewedByRole(
                message.Entity.Category,
                message.Entity.ViewStatus,
                roleId,
                departmentStationId,
                isQualityManager,
                isAssistant,
                isRadio,
                message.CreatorRoleId,
                message.CreatorDepartmentStationId,
                message.ReceiverRoleId,
                message.ReceiverDepartmentStationId,
                message.SenderRoleId,
                message.SenderDepartmentStationId
            );

            // Completion and processing rights use the same three inputs, while mark-as-noted
            // depends only on the message category.
            var messageContract = new MessageContract(
                message,
                canUpdatePressRelease,
                canUpdateSituationReport,
                canUpdateNewsMessageFlag,
                canComplete: messageProcessingValidatorSubservice.CanComplete(message, isQualityManager, isIncomingMailMonitoring),
                canProcess: messageProcessingValidatorSubservice.CanProcess(message, isQualityManager, isIncomingMailMonitoring),
                canForward: canForwardMessage,
                canDelete: canDeleteMessage,
                canMarkAsNoted: messageMarkAsNotedValidatorSubservice.CanMarkAsNoted(message.Entity.Category),
                isViewed: isViewedByRole
            );

            messageContracts.Add(messageContract);
        }

        // totalCount is copied as given rather than counted from messages, so it can differ from
        // the number of contracts, for example when messages is one page of a larger result.
        return new GetMessagesContract
        {
            Messages = messageContracts,
            TotalMessagesCount = totalCount
        };
    }

    /// <summary>
    /// Sorts highest priority first and, among equal priorities, oldest first. AsNoTracking means
    /// the returned entities are not tracked by the context, so changes made to them are not saved
    /// through it.
    /// </summary>
    protected IQueryable<Message> CreateMessageQuery(
        Expression<Func<Message, bool>> predicate
    )
    {
        return messageRepository
            .GetMany(predicate)
            .Include(q => q.Sender)
            .Include(q => q.Receiver)
            .OrderByDescending(m => m.Priority)
            .ThenBy(m => m.DateCreated)
            .AsNoTracking();
    }

    /// <summary>
    /// Lets derived services narrow the base predicate to open messages.
    /// </summary>
    protected Expression<Func<Message, bool>> CreatePredicateForOpenedMessage() =>
        message => message.Status == MessageStatusEnum.Open;

    /// <summary>
    /// Lets derived services narrow the base predicate to completed messages.
    /// </summary>
    protected Expression<Func<Message, bool>> CreatePredicateForProcessedMessage() =>
        message => message.Status == MessageStatusEnum.Completed;

    /// <summary>
    /// A message belongs to a mission when that mission is either its main mission or its related
    /// mission.
    /// </summary>
    private Expression<Func<Message, bool>> CreateMessageInMissionPredicate(Guid missionId)
        => message => message.MissionId == missionId || message.RelatedMissionId == missionId;
}
