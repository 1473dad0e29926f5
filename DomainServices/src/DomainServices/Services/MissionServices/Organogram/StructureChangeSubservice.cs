/*
 * Builds structure-change messages for a mission's organogram and gathers the data needed to
 * describe such a change. The three Get methods look up the affected organogram areas and ask the
 * receivers subservice who should be told. They also flag whether the given role is a radio role,
 * and they return a contract describing the change. SendStructureChangeMessage takes a send
 * contract and, inside one transaction, creates a single sender, one message per matching receiver
 * under a shared group key, and their automatic copies. It commits, then publishes a
 * synchronization event. The two private switch helpers map area types to add or delete change
 * modes.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram;

internal class StructureChangeSubservice : IStructureChangeSubservice
{
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IUserSessionManager userSessionManager;
    private readonly IMessageSenderSubservice messageSenderSubservice;
    private readonly IMessageReceiverSubservice messageReceiverSubservice;
    private readonly IMessageCreationSubservice messageCreationSubservice;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IStructureChangeReceiversSubservice structureChangeReceiversSubservice;
    private readonly IRoleConfigurationManager roleConfigurationManager;
    private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageAutomaticCopySubservice messageAutomaticCopySubservice;

    /// <summary>
    /// Area types for which adding an item produces a structure-change message;
    /// GetStructureChangeMessageDataWhenAdd returns null for any other type. Each entry also needs
    /// an arm in GetOrganogramStructureChangeModeEnumWhenAdd, whose default arm throws.
    /// </summary>
    private static OrganogramAreaTypeEnum[] validOrganogramAreaTypesWhenAdding = [
        OrganogramAreaTypeEnum.Sector,
        OrganogramAreaTypeEnum.Subsector,
        OrganogramAreaTypeEnum.Subitem
    ];

    public StructureChangeSubservice(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IUserSessionManager userSessionManager,
        IMessageSenderSubservice messageSenderSubservice,
        IMessageReceiverSubservice messageReceiverSubservice,
        IMessageCreationSubservice messageCreationSubservice,
        IRepository<OrganogramArea> organogramAreaRepository,
        IStructureChangeReceiversSubservice structureChangeReceiversSubservice,
        IRoleConfigurationManager roleConfigurationManager,
        IMessageSynchronizationSubservice messageSynchronizationSubservice,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IMessageAutomaticCopySubservice messageAutomaticCopySubservice)
    {
        this.dataContextProvider = dataContextProvider;
        this.userSessionManager = userSessionManager;
        this.messageSenderSubservice = messageSenderSubservice;
        this.messageReceiverSubservice = messageReceiverSubservice;
        this.messageCreationSubservice = messageCreationSubservice;
        this.organogramAreaRepository = organogramAreaRepository;
        this.structureChangeReceiversSubservice = structureChangeReceiversSubservice;
        this.roleConfigurationManager = roleConfigurationManager;
        this.messageSynchronizationSubservice = messageSynchronizationSubservice;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.messageAutomaticCopySubservice = messageAutomaticCopySubservice;
    }

    public async Task SendStructureChangeMessage(SendStructureChangeMessageContract contract)
    {
        // Both shared scopes are disposed only when the method returns, so the transactional work
        // and the publish after the commit both run inside them.
        using var synchronizationContextLifetimeScope = messageSynchronizationContextProvider.CreateSharedScope();

        using var dataContextLifetimeScope = dataContextProvider.CreateSharedDataContextScope();

        if (contract == null)
            throw new ArgumentNullException(nameof(contract));

        // Messages and their automatic copies are created in the same transaction; if either step
        // throws, CommitAsync is never reached.
        using (var scope = dataContextProvider.CreateTransactionScope())
        {
            var messageIds = await CreateMessagesToReceivers(contract);

            await CreateAutomaticCopies(messageIds);

            await scope.CommitAsync();
        }

        // The event is published only after a successful commit; if publishing throws, the
        // messages are already committed.
        await messageSynchronizationSubservice.PublishSendStructureChangeMessageEvent(contract);
    }

    private async Task CreateAutomaticCopies(IEnumerable<Guid> messageIds)
    {
        await messageAutomaticCopySubservice.CreateAutomaticMessageCopies(messageIds);
    }

    private async Task<IEnumerable<Guid>> CreateMessagesToReceivers(SendStructureChangeMessageContract contract)
    {
        // One key is shared by every message created in this call, across all contract receivers
        // and all of their matches.
        var messageGroupKey = Guid.NewGuid();

        var currentUserSession = await userSessionManager.GetCurrentUserSession();

        var synchronizationContext = messageSynchronizationContextProvider.GetContext();
        // The role check runs only when a synchronization context exists and is not handling a
        // synchronization event. A null context gives null == false, which is false, so the check
        // is skipped. In that case, SenderRoleId must have a value.
        if (synchronizationContext?.IsHandlingSynchronizationEvent == false &&
            currentUserSession.ActiveRoles.All(r => r.RoleId != contract.SenderRoleId!.Value))
        {
            throw new ValidationErrorException(new ValidationError
            {
                MemberName = nameof(contract.SenderRoleId),
                ClientMessage = new TranslatedClientMessage("Common_UserIsNoLongerInSelectedRole")
            });
        }

        var createSenderDto = new CreateMessageSenderDto
        {
            RoleId = contract.SenderRoleId,
            DepartmentId = currentUserSession.DepartmentStationId
        };

        // One sender record is created per call and shared by all messages, even when there are no
        // receivers.
        MessageSenderDto sender = await messageSenderSubservice.CreateMessageSender(createSenderDto);

        List<Guid> createdMessagesIds = new List<Guid>();

        // Each contract receiver can expand to zero or more matching receivers, with one message
        // per match. An empty Receivers list yields an empty id list, and the transaction still
        // commits.
        foreach (var receiver in contract.Receivers)
        {
            var createMessageReceiversDto = new CreateMessageReceiversDto
            {
                MissionResourceId = receiver.MissionResourceId,
                DepartmentId = receiver.DepartmentId ?? currentUserSession.DepartmentStationId,
                OrganogramAreaId = receiver.OrganogramAreaId,
                RoleId = receiver.RoleId,
                Text = receiver.OrganogramAreaName
            };

            var messagesReceivers = await messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto);

            foreach (var matchingReceiver in messagesReceivers)
            {
                var messageDto = new MessageDto
                {
                    MessageGroupKey = messageGroupKey,
                    Receiver = matchingReceiver,
                    Sender = sender,
                    Text = string.Join(Environment.NewLine, [contract.GeneratedMessage, contract.UserMessage]).TrimEnd(),
                    MissionId = contract.MissionId
                };

                // The collected ids are passed to CreateAutomaticCopies by the caller.
                createdMessagesIds.Add(
                    await messageCreationSubservice.CreateMessage(MessageCategoryEnum.StructureChange, messageDto));
            }
        }

        return createdMessagesIds;
    }

    public async Task<StructureChangeMessageDataContract> GetStructureChangeMessageDataWhenMergeOrSubItem(Guid sourceId, Guid? destinationId, OrganogramStructureChangeModeEnum mode, Guid roleId)
    {
        // Guid.Empty stands in for a missing destination and is filtered out, so the query uses
        // one or two ids. A destinationId equal to Guid.Empty is dropped the same way.
        var ids = new[] { sourceId, destinationId ?? Guid.Empty }.Where(x => x != Guid.Empty);
        var organograms = await organogramAreaRepository.GetAll()
            .Where(x => ids.Contains(x.Id))
            .Select(x => new { x.Id, x.MissionId, x.Name })
            .ToListAsync();

        // The destination is null when destinationId is null, empty or not found; DestinationName
        // is then null.
        var destination = organograms.Where(x => x.Id == destinationId).FirstOrDefault();
        var source = organograms.Where(x => x.Id == sourceId).FirstOrDefault();

        // The source area is expected to be found; its MissionId scopes the receiver lookup.
        var receivers = await structureChangeReceiversSubservice.GetWhenMergeOrSubsector(sourceId, destinationId, mode, source!.MissionId);

        bool isRadioRole = false;
        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        // roleId is read from the configurations without a ContainsKey check, so it must be a
        // configured role here.
        isRadioRole = roleConfigurations[roleId].IsRadio;

        return new StructureChangeMessageDataContract
        {
            Mode = mode,
            Receivers = receivers,
            DestinationName = destination?.Name,
            SourceName = source!.Name,
            MissionId = source.MissionId,
            IsRadioRole = isRadioRole
        };
    }

    public async Task<StructureChangeMessageDataContract?> GetStructureChangeMessageDataWhenAdd(Guid organogramAreaId, AddEditOrganogramItemContract contract)
    {
        // contract.Type is cast to the area-type enum. Types outside the allowed list skip the
        // receiver and role lookups entirely.
        if (!validOrganogramAreaTypesWhenAdding.Contains((OrganogramAreaTypeEnum)contract.Type))
            return null;

        var receivers = await structureChangeReceiversSubservice.GetWhenAdd(organogramAreaId, contract.ParentId, contract.MissionId);

        bool isRadioRole = false;
        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        // An unconfigured role is not an error here; IsRadioRole simply stays false.
        if (roleConfigurations.ContainsKey(contract.RoleId))
        {
            isRadioRole = roleConfigurations[contract.RoleId].IsRadio;
        }

        return new StructureChangeMessageDataContract
        {
            Mode = GetOrganogramStructureChangeModeEnumWhenAdd((OrganogramAreaTypeEnum)contract.Type),
            Receivers = receivers,
            Name = contract.Name,
            MissionId = contract.MissionId,
            IsRadioRole = isRadioRole
        };
    }

    public async Task<StructureChangeMessageDataContract> GetStructureChangeMessageDataWhenDelete(Guid sourceId, Guid? parentId, OrganogramAreaTypeEnum? sourceType, Guid? roleId)
    {
        // FirstAsync throws when no area has sourceId, so the source must still exist when this
        // runs.
        var source = await organogramAreaRepository.GetAll()
            .Where(x => x.Id == sourceId)
            .Select(x => new { x.Id, x.MissionId, x.Name })
            .FirstAsync();

        // The mode is computed before any receiver lookup. A null or unsupported sourceType throws
        // here.
        var mode = GetOrganogramStructureChangeModeEnumWhenDelete(sourceType);

        // The receivers are chosen from the parent area, not the source, and the source's
        // MissionId must be non-null.
        var receivers = await structureChangeReceiversSubservice.GetWhenDelete(parentId, source.MissionId!.Value);

        bool isRadioRole = false;
        // Without a roleId the configuration lookup is skipped and IsRadioRole is false. A given
        // roleId must be configured.
        if (roleId.HasValue)
        {
            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
            isRadioRole = roleConfigurations[roleId.Value].IsRadio;
        }

        return new StructureChangeMessageDataContract
        {
            Mode = mode,
            Receivers = receivers,
            Name = source.Name,
            MissionId = source.MissionId!,
            IsRadioRole = isRadioRole
        };
    }

    /// <summary>
    /// Maps an added area type to its change mode, and throws for any type outside Sector,
    /// Subsector and Subitem.
    /// </summary>
    private OrganogramStructureChangeModeEnum GetOrganogramStructureChangeModeEnumWhenAdd(OrganogramAreaTypeEnum type) =>
        type switch
        {
            OrganogramAreaTypeEnum.Sector => OrganogramStructureChangeModeEnum.Sector,
            OrganogramAreaTypeEnum.Subsector => OrganogramStructureChangeModeEnum.Subsector,
            OrganogramAreaTypeEnum.Subitem => OrganogramStructureChangeModeEnum.Subitem,
            _ => throw new Exception("Invalid OrganogramAreaTypeEnum for GetOrganogramStructureChangeModeEnumWhenAdd")
        };

    /// <summary>
    /// Maps a deleted area type to the matching Delete mode; a null type falls to the default arm
    /// and throws.
    /// </summary>
    private OrganogramStructureChangeModeEnum GetOrganogramStructureChangeModeEnumWhenDelete(OrganogramAreaTypeEnum? type) =>
        type switch
        {
            OrganogramAreaTypeEnum.Sector => OrganogramStructureChangeModeEnum.DeleteSector,
            OrganogramAreaTypeEnum.Subsector => OrganogramStructureChangeModeEnum.DeleteSubsector,
            OrganogramAreaTypeEnum.Subitem => OrganogramStructureChangeModeEnum.DeleteSubitem,
            _ => throw new Exception("Invalid OrganogramAreaTypeEnum for GetOrganogramStructureChangeModeEnumWhenDelete")
        };
}
