/*
 * Turns REST API message contracts into domain message operations and maps stored messages back
 * into REST contracts. Add validates the sender and receiver references against the repositories
 * and writes the resolved display names back into the incoming contract. It then builds a
 * MessageDto plus a typed receiver DTO and hands both to messageService.AddApiMessage. Reads all
 * go through GetMessagesForRestApi, which filters by mission and projects each row with
 * GetContractFromModel. Update applies flag, favourite and location changes inside one transaction
 * scope that is committed at the end. AddUpdate resolves or creates a message type before it
 * delegates to Add.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Helpers;
using MiviZo.RestApi.Interfaces;
using Common;
using Common.Enums.EntityEnums;
using Contracts.Messages;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

public class MessageRestApiService : IMessageRestApiService
{
    /// <summary>
    /// Protected so derived services can query messages directly, as GetMessagesForRestApi and
    /// IsExternalIdUnique do here.
    /// </summary>
    protected readonly IRepository<Message> messageRepository;
    private readonly IRepository<Role> roleRepository;
    private readonly DomainServices.Settings.Sites.ISiteSettingsProvider siteSettingsProvider;
    private readonly IRepository<DepartmentStation> departmentStationRepository;
    private readonly IMessagePropertyService messagePropertyService;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IMessageProcessingService messageProcessingService;
    private readonly IMessageService messageService;
    private readonly ISecurityContextProvider securityContextProvider;
    /// <summary>
    /// Used by ForwardMessageForm and ForwardMessage, which pass their calls straight to it.
    /// </summary>
    private readonly IMessageForwardingService messageForwardingSubservice;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    /// <summary>
    /// Used only by AddUpdate, to create a message type when none can be found by id or name.
    /// </summary>
    private readonly IMessageTypeRestApiService messageTypeTypeService;
    private readonly IMessageCreationSubservice messageCreationSubservice;
    protected readonly IRepository<MessageType> messageTypeRepository;

    public MessageRestApiService(
        IMessageCreationSubservice messageCreationSubservice,
        IRepository<Message> messageRepository,
        IRepository<Role> roleRepository,
        DomainServices.Settings.Sites.ISiteSettingsProvider siteSettingsProvider,
        IRepository<DepartmentStation> departmentStationRepository,
        IMessagePropertyService messagePropertyService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<MessageType> messageTypeRepository,
        IMessageProcessingService messageProcessingService,
        IMessageService messageService,
        ISecurityContextProvider securityContextProvider,
        IMessageForwardingService messageForwardingSubservice,
        IRepository<OrganogramArea> organogramAreaRepository,
        IRepository<MissionResource> missionResourceRepository,
        IMessageTypeRestApiService messageTypeTypeService)
    {
        this.messageRepository = messageRepository;
        this.roleRepository = roleRepository;
        this.siteSettingsProvider = siteSettingsProvider;
        this.departmentStationRepository = departmentStationRepository;
        this.messagePropertyService = messagePropertyService;
        this.dataContextProvider = dataContextProvider;
        this.messageProcessingService = messageProcessingService;
        this.messageService = messageService;
        this.securityContextProvider = securityContextProvider;
        this.messageForwardingSubservice = messageForwardingSubservice;
        this.organogramAreaRepository = organogramAreaRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.messageTypeTypeService = messageTypeTypeService;
        this.messageCreationSubservice = messageCreationSubservice;
        this.messageTypeRepository = messageTypeRepository;
    }

    /// <summary>
    /// Widens missionId to nullable. Public callers must always supply a mission, while the
    /// protected overload also accepts null, which is then stored as the message's MissionId.
    /// </summary>
    public async Task<AddOperationResultContract> Add(MessageRestApiContract contract, Guid missionId)
    {
        return await Add(contract, (Guid?)missionId);
    }

    protected async Task<AddOperationResultContract> Add(MessageRestApiContract contract, Guid? missionId)
    {
        // A fresh group key is used only when the caller sent none. It is replaced by the parent's
        // key further down when a parent message is given.
        var messageGroupKey = contract.MessageGroupKey ?? Guid.NewGuid();
        // Validation must run before the DTO is built because it overwrites contract.SenderName
        // and contract.ReceiverName with names resolved from roles, departments, areas or
        // resources, and the DTO reads those fields.
        var validation = await ValidateMessageContract(contract, missionId);
        if (!validation.isValid)
        {
            return new AddOperationResultContract(Guid.Empty, false, validation.errorMessage);
        }

        if (contract.ParentMessageId.HasValue)
        {
            // The parent lookup matches by id alone, without filtering on missionId.
            var parentMessage = messageRepository.GetFirstOrDefault(x => x.Id == contract.ParentMessageId);

            if (parentMessage == null)
            {
                return new AddOperationResultContract(Guid.Empty, false, $"ParentMessage with id: {contract.ParentMessageId} does not exists in system");
            }
            // A group key sent together with a parent must equal the parent's key. For example,
            // parent key A and contract key B is rejected, while contract key null makes the
            // message inherit A.
            if (contract.MessageGroupKey.HasValue && contract.MessageGroupKey.Value != parentMessage.MessageGroupKey)
            {
                return new AddOperationResultContract(Guid.Empty, false, "Invalid MessageGroupKey.");
            }
            messageGroupKey = parentMessage.MessageGroupKey;
        }

        // Direction, transport way and accuracy are fixed for API-created messages, and priority
        // falls back to Normal. Status and ViewStatus are both derived from the single REST status
        // value.
        var messageDto = new MessageDto
        {
            Text = contract.Text,
            Status = MessageStatusMapHelper.GetEntityMessageStatus(contract.MessageStatus),
            ViewStatus = MessageStatusMapHelper.GetEntityMessageViewStatus(contract.MessageStatus),
            Direction = MessageDirectionEnum.Incoming,
            TransportWay = MessageTransportWayEnum.System,
            Priority = contract.Priority ?? MessagePriorityEnum.Normal,
            Accuracy = MessageAccuracyEnum.Exact,
            Sender = new MessageSenderDto
            {
                Text = contract.SenderName,
                RoleId = contract.SenderRoleId,
                DepartmentId = contract.SenderDepartmentStationId,
                MissionResourceId = contract.SenderMissionResourceId,
            },
            Receiver = CreateMessageReceiverDto(contract),
            ExternalDateModified = contract.ExternalTimestamp,
            ExternalId = contract.ExternalId,
            MissionId = missionId,
            MessageTypeId = contract.MessageTypeId,
            ParentMessageId = contract.ParentMessageId,
            MessageGroupKey = messageGroupKey,
            DateCreated = contract.Date,
            FavouriteForRoleIds = contract.FavouriteForRoleIds,
            IsPressRelease = contract.IsPressRelease,
            IsNewsMessage = contract.IsNewsMessage,
            IsSituationReport = contract.IsSituationReport,
            MapAddress = contract.MapAddress,
            MapLatitude = contract.MapLatitude,
            MapLongitude = contract.MapLongitude
        };

        // Category travels on AddApiMessageContract rather than on the DTO, so it is mapped
        // separately here.
        var messageCategory = MessageCategoryMapHelper.GetEntityMessageCategory(contract.MessageCategory); 
        // All receiver ids are passed alongside the receiver DTO, including ones that the
        // precedence in CreateMessageReceiverDto did not use.
        var addApiMessageContract = new AddApiMessageContract()
        {
            MessageDto = messageDto,
            ReceiverName = contract.ReceiverName,
            Category = messageCategory,
            ReceiverDepartmentStationId = contract.ReceiverDepartmentStationId,
            ReceiverMissionResourceId = contract.ReceiverMissionResourceId,
            ReceiverOrganogramAreaId = contract.ReceiverOrganogramAreaId,
            ReceiverRoleId = contract.ReceiverRoleId
        };

        // Only ArgumentNullException is turned into a failed result. Any other exception from
        // AddApiMessage propagates to the caller.
        try
        {
            return await messageService.AddApiMessage(addApiMessageContract);
        }
        catch (ArgumentNullException ex)
        {
            return new AddOperationResultContract(Guid.Empty, false, ex.Message);
        }
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure is returned. Sender and receiver
    /// references come first, then status, then the category and status pairing, then message type
    /// existence.
    /// </summary>
    private async Task<(bool isValid, string errorMessage)> ValidateMessageContract(MessageRestApiContract contract, Guid? missionId)
    {
        var senderAndReceiverValidation = await ValidateSenderAndReceivers(contract, missionId);
        if (!senderAndReceiverValidation.isValid)
        {
            return senderAndReceiverValidation;
        }

        // NotSent is rejected as an input status. Only statuses from the sent path can be
        // created through the API.
        if (contract.MessageStatus == RestApiMessageStatusEnum.NotSent)
        {
            return (false, "Invalid Message status.");
        }

        // A press release can only be created already in Completed status. Any other status with
        // this category is rejected.
        if (contract.MessageCategory == RestApiMessageCategoryEnum.PressRelease && contract.MessageStatus != RestApiMessageStatusEnum.Completed)
        {
            return (false, "Invalid Message status. Correct is 'Completed'");
        }

        // The message type is checked only when an id is supplied. A missing MessageTypeId passes
        // this step.
        if (contract.MessageTypeId.HasValue && !await messageTypeRepository.AnyAsync(o => o.Id == contract.MessageTypeId))
        {
            return (false, string.Format($"MessageType with ${nameof(contract.MessageTypeId)}: ${contract.MessageTypeId} does not exists in system"));
        }

        return (true, null);
    }


    /// <summary>
    /// Besides validating, this method mutates the contract by filling SenderName and ReceiverName.
    /// For the sender, a role takes precedence over a mission resource, which takes precedence over
    /// a department station. Only the first id present in that order is checked.
    /// </summary>
    private async Task<(bool isValid, string errorMessage)> ValidateSenderAndReceivers(MessageRestApiContract contract, Guid? missionId)
    {
        // Read once and passed on to ValidateRole, so both the sender and receiver checks use the
        // same setting value.
        var departmentsUsageEnabled = await siteSettingsProvider.GetValueAsync(x => x.IsDepartmentsUsageEnabled);

        // A sender is required, but any one of the four fields is enough. A plain name with no ids
        // passes.
        if (string.IsNullOrEmpty(contract.SenderName) && !contract.SenderRoleId.HasValue && !contract.SenderDepartmentStationId.HasValue && !contract.SenderMissionResourceId.HasValue)
        {
            return (false, "Message need to have Sender");
        }

        // Covers both sides. When departments are disabled, either a sender or a receiver
        // department id causes rejection.
        if (!departmentsUsageEnabled && (contract.SenderDepartmentStationId.HasValue || contract.ReceiverDepartmentStationId.HasValue))
        {
            return (false, "DepartmentStationIds are not allowed.");
        }

        if (contract.SenderRoleId.HasValue)
        {
            var senderRoleValidation = await ValidateRole(contract.SenderRoleId, nameof(contract.SenderRoleId), contract.SenderDepartmentStationId, nameof(contract.SenderDepartmentStationId), departmentsUsageEnabled);

            if (!senderRoleValidation.isValid)
            {
                return (false, senderRoleValidation.errorMessage);
            }
            // Overwrites any SenderName the caller sent with the role-derived name, for example
            // "HQ: Chief" when departments are enabled.
            contract.SenderName = senderRoleValidation.name;
        }
        else if (contract.SenderMissionResourceId.HasValue)
        {
            // The lookup is scoped to the mission, and SenderName takes the found resource's name.
            var missionResource = await missionResourceRepository.GetFirstOrDefaultAsync(x => x.Id == contract.SenderMissionResourceId && x.MissionId == missionId);
            contract.SenderName = missionResource?.Name;
        }
        else if (contract.SenderDepartmentStationId.HasValue)
        {
            // Department stations are looked up by id only, with no mission filter, unlike
            // organogram areas and mission resources.
            var senderDepartmentStation = await departmentStationRepository.GetFirstOrDefaultAsync(x => x.Id == contract.SenderDepartmentStationId);
            if (senderDepartmentStation == null)
            {
                return (false, $"{nameof(contract.SenderDepartmentStationId)} = {contract.SenderDepartmentStationId} doesn't exists.");
            }
            contract.SenderName = senderDepartmentStation.Abbreviation;
        }

        // Receiver precedence is role, then department station, then organogram area, then mission
        // resource. Only the first id present is validated here. Having no receiver id at all is
        // allowed.
        if (contract.ReceiverRoleId.HasValue)
        {
            // With departments enabled, ValidateRole also requires ReceiverDepartmentStationId and
            // checks that the role belongs to that department.
            var receiverRoleValidation = await ValidateRole(contract.ReceiverRoleId, nameof(contract.ReceiverRoleId), contract.ReceiverDepartmentStationId, nameof(contract.ReceiverDepartmentStationId), departmentsUsageEnabled);

            if (!receiverRoleValidation.isValid)
            {
                return (false, receiverRoleValidation.errorMessage);
            } 
            contract.ReceiverName = receiverRoleValidation.name;
        }
        else if (contract.ReceiverDepartmentStationId.HasValue)
        {
            var departmentStation = await departmentStationRepository.GetFirstOrDefaultAsync(x => x.Id == contract.ReceiverDepartmentStationId);
            if (departmentStation == null)
            {
                return (false, $"{nameof(contract.ReceiverDepartmentStationId)} = {contract.ReceiverDepartmentStationId} doesn't exists.");
            }
            contract.ReceiverName = departmentStation.Abbreviation;
        }
        else if (contract.ReceiverOrganogramAreaId.HasValue)
        {
            // Organogram areas and mission resources must belong to the same mission as the
            // message.
            var receiverOrganogramArea = await organogramAreaRepository.GetFirstOrDefaultAsync(x => x.Id == contract.ReceiverOrganogramAreaId && x.MissionId == missionId);
            if (receiverOrganogramArea == null)
            {
                return (false, $"{nameof(contract.ReceiverOrganogramAreaId)} = {contract.ReceiverOrganogramAreaId} doesn't exist.");
            }
            contract.ReceiverName = receiverOrganogramArea.Name;
        }
        else if (contract.ReceiverMissionResourceId.HasValue)
        {
            var missionResource = await missionResourceRepository.GetFirstOrDefaultAsync(x => x.Id == contract.ReceiverMissionResourceId && x.MissionId == missionId);
            if (missionResource == null)
            {
                return (false, $"{nameof(contract.ReceiverMissionResourceId)} = {contract.ReceiverMissionResourceId} doesn't exist.");
            }
            contract.ReceiverName = missionResource.Name;
        }

        return (true, null);
    }

    /// <summary>
    /// Returns the display name to store for the role. With departments enabled it is the
    /// department abbreviation, a colon and the role name; for department "HQ" and role "Chief"
    /// that gives "HQ: Chief". Without departments it is just "Chief".
    /// </summary>
    private async Task<(bool isValid, string name, string errorMessage)> ValidateRole(Guid? roleId, string roleIdPropertyName, Guid? departmentStationId, string departmentStationIdName, bool departmentsUsageEnabled)
    {
        // Stays empty on every failure path; callers only read the name when isValid is true.
        var name = "";
        var senderRole = await roleRepository.GetFirstOrDefaultAsync(x => x.Id == roleId);
        if (senderRole == null)
        {
            return (false, name, $"${roleIdPropertyName} = {roleId} doesn't exists.");
        }

        if (departmentsUsageEnabled)
        {
            if (!departmentStationId.HasValue)
            {
                return (false, name, $"{departmentStationIdName} is needed when sender is Role.");
            }

            // Eager-loads RoleDepartmentStations so the membership test below runs on the loaded
            // collection.
            var departmentStation = await departmentStationRepository.GetFirstOrDefaultAsync(x => x.Id == departmentStationId, nameof(DepartmentStation.RoleDepartmentStations));
            if (departmentStation == null)
            {
                return (false, name, $"{departmentStationIdName} = {departmentStationId} doesn't exists.");
            }

            // The role must be linked to the given department station. A role that exists but
            // belongs elsewhere is rejected.
            if (!departmentStation.RoleDepartmentStations.Any(x => x.RoleId == roleId))
            {
                return (false, name, $"{roleIdPropertyName} = {senderRole.Id} is not allowed in Department with Id = {departmentStation.Id}");
            }

            name = departmentStation.Abbreviation + ": " + senderRole.Name;

            return (true, name, null);
        }
        
        name = senderRole.Name;

        return (true, name, null);
    }

    /// <summary>
    /// Follows the same precedence as the receiver validation, but a role plus a department station
    /// produces a combined role receiver. Every branch passes false as the last constructor
    /// argument. Returns null when the contract has neither a receiver id nor a receiver name.
    /// </summary>
    private static MessageReceiverDto CreateMessageReceiverDto(MessageRestApiContract contract)
    {
        if (contract.ReceiverRoleId.HasValue && contract.ReceiverDepartmentStationId.HasValue)
        {
            return new RoleMessageReceiverDto(contract.ReceiverRoleId.Value, contract.ReceiverDepartmentStationId.Value, contract.ReceiverName, false);
        }

        if (contract.ReceiverRoleId.HasValue)
        {
            return new RoleMessageReceiverDto(contract.ReceiverRoleId.Value, contract.ReceiverName,false);
        }
        if (contract.ReceiverDepartmentStationId.HasValue)
        {
            return new DepartmentMessageReceiverDto(contract.ReceiverDepartmentStationId.Value, contract.ReceiverName, false);
        }
        if(contract.ReceiverOrganogramAreaId.HasValue)
        {
            return new OrganogramAreaMessageReceiverDto(contract.ReceiverOrganogramAreaId.Value, contract.ReceiverName, false);
        }
        if (contract.ReceiverMissionResourceId.HasValue)
        {
            return new MissionResourceMessageReceiverDto(contract.ReceiverMissionResourceId.Value, contract.ReceiverName, false);
        }

        // A free-text receiver is used only when no id was given and a name is present.
        if (!string.IsNullOrEmpty(contract.ReceiverName))
        {
            return new TextMessageReceiverDto(contract.ReceiverName, false);
        }

        return null;
    }

    /// <summary>
    /// Returns null when no message has that id within the given mission.
    /// </summary>
    public async Task<MessageRestApiContract> Get(Guid id, Guid missionId)
    {
        return (await GetMessagesForRestApi(missionId: missionId, id: id)).FirstOrDefault();
    }

    public async Task<List<MessageRestApiContract>> Get(Guid missionId)
    {
        return await GetMessagesForRestApi(missionId: missionId);
    }

    /// <summary>
    /// Returns the first match. Null comes back when no message in the mission has this external
    /// id.
    /// </summary>
    public async Task<MessageRestApiContract> GetByExternalId(string externalId, Guid missionId)
    {
        return (await GetMessagesForRestApi(missionId: missionId, externalId: externalId)).FirstOrDefault();
    }

    /// <summary>
    /// This overload always reports failure and touches no data. Partial updates go through the
    /// MessageUpdateRestApiContract overload.
    /// </summary>
    public Task<OperationResultContract> Update(MessageRestApiContract contract, Guid id, Guid missionId)
    {
        return Task.FromResult(new OperationResultContract(false, "Update endpoint is not being supported in Rest API"));
    }

    /// <summary>
    /// Each nullable field is applied only when it has a value, so null means leave unchanged. All
    /// changes share one transaction scope. If any call throws, CommitAsync below is never reached.
    /// </summary>
    public async Task<OperationResultContract> Update(MessageUpdateRestApiContract contract, Guid missionId)
    {
        var scope = dataContextProvider.CreateTransactionScope();

        if (contract.IsPressRelease.HasValue)
        {
            await messagePropertyService.UpdatePressReleaseFlag(new MessageFlagUpdateContract
            {
                FlagValue = contract.IsPressRelease.Value,
                MissionId = missionId,
                MessageId = contract.Id
            });
        }

        if (contract.IsNewsMessage.HasValue)
        {
            await messagePropertyService.UpdateNewsMessageFlag(new MessageFlagUpdateContract
            {
                FlagValue = contract.IsNewsMessage.Value,
                MissionId = missionId,
                MessageId = contract.Id
            });
        }
        if (contract.IsSituationReport.HasValue)
        {
            await messagePropertyService.UpdateSituationReportFlag(new MessageFlagUpdateContract
            {
                FlagValue = contract.IsSituationReport.Value,
                MissionId = missionId,
                MessageId = contract.Id
            });
        }

        // A null FavouriteForRoleIds leaves favourites untouched. An empty list removes every
        // current favourite role.
        await UpdateFavouriteForRoles(contract, missionId);
        
        // Location is updated only when both coordinates are present. A MapAddress sent without
        // coordinates is not applied.
        if (contract.MapLatitude.HasValue && contract.MapLongitude.HasValue)
        {
            await messagePropertyService.UpdateMessageLocation(new MessageLocationUpdateContract
            {
                Latitude = contract.MapLatitude,
                Longitude = contract.MapLongitude,
                MapAddress = contract.MapAddress,
                MessageId = contract.Id
            });
        }

        // Commits every change made above in one step. The result carries no message-specific
        // data.
        await scope.CommitAsync();
        return new OperationResultContract();
    }

    /// <summary>
    /// Works as a diff between the stored favourite roles and the requested ones. For example,
    /// current {A, B} and requested {B, C} adds C and removes A, while B is left alone.
    /// </summary>
    private async Task UpdateFavouriteForRoles(MessageUpdateRestApiContract contract, Guid missionId)
    {
        if (contract.FavouriteForRoleIds == null)
        {
            return;
        }

        // Finds the message by ExternalId when the contract carries one, otherwise by Id, always
        // within the mission. FavouriteForRoles is eager-loaded for the diff.
        var message = await messageRepository.GetSingleAsync(x => (string.IsNullOrEmpty(contract.ExternalId) ? x.Id == contract.Id : x.ExternalId == contract.ExternalId) && x.MissionId == missionId, new[] { nameof(Message.FavouriteForRoles) });

        // Taken as a list before any additions, so the removal set below is computed against the
        // state from before this call.
        var currentFavouriteRoleIds = message.FavouriteForRoles.Select(x => x.RoleId).ToList();

        if (contract.FavouriteForRoleIds == message.FavouriteForRoles.Select(x => x.RoleId))
        {
            return;
        }
        // Evaluated lazily during the loop; each role id not already a favourite is added with its
        // own service call.
        var favouriteRoleIdsToAdd = contract.FavouriteForRoleIds.Where(x => !currentFavouriteRoleIds.Contains(x));

        foreach (var roleId in favouriteRoleIdsToAdd)
        {
            await UpdateFavouriteMessageFlag(true, missionId, message.Id, roleId);
        }


        // Roles currently marked as favourite but absent from the request are unflagged one by
        // one.
        var favouriteRoleIdsToDelete = currentFavouriteRoleIds.Where(x => !contract.FavouriteForRoleIds.Contains(x));

        foreach (var roleId in favouriteRoleIdsToDelete)
        {
            await UpdateFavouriteMessageFlag(false, missionId, message.Id, roleId);
        }
    }

    /// <summary>
    /// Builds the per-role flag contract; flagValue true adds the favourite and false removes it.
    /// </summary>
    private async Task UpdateFavouriteMessageFlag(bool flagValue, Guid missionId, Guid messageId, Guid roleId)
    {
        await messagePropertyService.UpdateFavouriteMessageFlag(new MessageFlagUpdateContract
        {
            FlagValue = flagValue,
            RoleId = roleId,
            MessageId = messageId,
            MissionId = missionId,
        });
    }

    /// <summary>
    /// Filters combine with AND. The mission filter is always applied, and id, externalId and
    /// filter-model conditions are added only when present.
    /// </summary>
    protected async Task<List<MessageRestApiContract>> GetMessagesForRestApi(Guid? missionId,
        Guid? id = null,
        string externalId = null,
        MessageFilterModel messageFilterModel=null)
    {
        // These includes cover every navigation that GetContractFromModel reads, such as
        // Attachments.Count and FavouriteForRoles, which it dereferences without null checks.
        var query = messageRepository.GetAll()
            .Include(x => x.Sender)
            .Include(x => x.Receiver)
            .Include(x => x.Attachments)
            .Include(x => x.FavouriteForRoles)
            .Include(x => x.MessageType)
            .Where(r => r.MissionId == missionId);
        if (id.HasValue)
            query = query.Where(r => r.Id == id);

        if (!string.IsNullOrEmpty(externalId))
            query = query.Where(r => r.ExternalId == externalId);
        if (messageFilterModel != null)
        {
            // Guid.Empty means no group filter, so a default filter model does not restrict by
            // group.
            if (messageFilterModel.MessageGroupKey != Guid.Empty)
            {
                query = query.Where(r => r.MessageGroupKey == messageFilterModel.MessageGroupKey);
            }
            // The include and exclude status filters can both apply at once, for example status
            // equal to X and also not equal to Y.
            if (messageFilterModel.MessageStatus != null)
            {
                query = query.Where(r => r.Status == messageFilterModel.MessageStatus);
            }

            if (messageFilterModel.MessageStatusToExclude != null)
            {
                query = query.Where(r => r.Status != messageFilterModel.MessageStatusToExclude);
            }

            if (messageFilterModel.MessageTransportWay != null)
            {
                query = query.Where(r => r.TransportWay == messageFilterModel.MessageTransportWay);
            }
        }
        // EF Core runs the static mapping method client-side as the final projection, after the
        // filtered rows and includes are loaded.
        return await query.Select(s => GetContractFromModel(s)).ToListAsync();
    }

    /// <summary>
    /// Reverse mapping used by all read paths. MessageNumber prefers GlobalNumber and falls back to
    /// LocalNumber; for example, GlobalNumber null and LocalNumber 7 yields 7. The REST status is
    /// rebuilt from Status combined with the view status.
    /// </summary>
    public static MessageRestApiContract GetContractFromModel(Message message)
    {
        return new MessageRestApiContract
        {
            ExternalId = message.ExternalId,
            ExternalTimestamp = message.ExternalDateModified,
            DateModified = message.DateModified,
            Id = message.Id,
            Text = message.Text,
            SenderName = message.Sender?.Text,
            SenderRoleId = message.Sender?.RoleId,
            SenderMissionResourceId = message.Sender?.MissionResourceId,
            SenderDepartmentStationId = message.Sender?.DepartmentStationId,
            Priority = message.Priority,
            MessageNumber = message.GlobalNumber ?? message.LocalNumber,
            MessageTypeId = message.MessageTypeId,
            MessageStatus = MessageStatusMapHelper.GetRestApiMessageStatus(message.Status, message.ViewStatus.GetViewedByReceiverOrNone()),
            ParentMessageId = message.ParentMessageId,
            ReceiverName = message.Receiver?.Text,
            ReceiverRoleId = message.Receiver?.RoleId,
            ReceiverDepartmentStationId = message.Receiver?.DepartmentStationId,
            ReceiverMissionResourceId = message.Receiver?.MissionResourceId,
            ReceiverOrganogramAreaId = message.Receiver?.OrganogramAreaId,
            Date = message.DateCreated,
            AttachmentsCount = message.Attachments.Count,
            MessageGroupKey = message.MessageGroupKey,
            IsNewsMessage = message.IsNewsMessage,
            IsPressRelease = message.IsPressRelease,
            IsSituationReport = message.IsSituationReport,
            MapLatitude = message.MapLatitude,
            MapLongitude = message.MapLongitude,
            MapAddress = message.MapAddress,
            FavouriteForRoleIds = message.FavouriteForRoles.Select(x => x.RoleId).ToArray(),
            MessageCategory = message.Category.GetRestApiMessageCategory(),
            MessageTypeName = message.MessageType?.Name
        };
    }

    /// <summary>
    /// The missionId argument is not passed on, so uniqueness is checked against messages of every
    /// mission.
    /// </summary>
    public async Task<bool> IsExternalIdUnique(string externalId, Guid missionId)
    {
        return await IsExternalIdUnique(externalId);
    }

    protected async Task<bool> IsExternalIdUnique(string externalId)
    {
        // True when no stored message has this external id.
        return !await messageRepository.AnyAsync(o => o.ExternalId == externalId);
    }

    public async Task<List<MessageRestApiContract>> Get(MessageFilterModel filterModel, Guid missionId)
    {
        return await GetMessagesForRestApi(missionId: missionId, messageFilterModel: filterModel);
    }

    /// <summary>
    /// Converts the REST processing status with an extension method and delegates. The result comes
    /// straight from the processing service.
    /// </summary>
    public async Task<OperationResultContract> ChangeProcessingStatus(MessageStatusProcessingRestApiContract contract, Guid missionId)
    {
        return await messageProcessingService.ChangeProcessingStatus(new MessageStatusProcessingContract
        {
            MessageId = contract.Id,
            MissionId = missionId,
            RoleId = contract.RoleId,
            MessageProcessingText = contract.MessageProcessingText,
            MessageProcessingStatus = contract.MessageProcessingStatus.GetEntityMessageProcessingStatus()

        });
    }

    /// <summary>
    /// Receivers are limited by the department station from the current security context, not by
    /// any argument.
    /// </summary>
    public async Task<List<RoleReceiverRestApiContract>> GetRoleReceiver(Guid missionId)
    {
        var security = securityContextProvider.Get();
        var receivers = await messageService.GetReceivers(missionId, security.DepartmentStationId);
        return receivers.RoleReceivers.Select(o => new RoleReceiverRestApiContract
        {
            Id = o.Id,
            Name = o.Name,
            ShortName = o.ShortName
        }).ToList();
    }

    /// <summary>
    /// Only ViewStatus changes; Status is left as stored. The lookup is scoped to the mission, so
    /// an id from another mission yields the not-found result.
    /// </summary>
    public async Task<OperationResultContract> SetViewedByReceiver(Guid messageId, Guid missionId)
    {
        var message = await messageRepository.GetFirstOrDefaultAsync(x => x.Id == messageId && x.MissionId == missionId);
        if (message == null)
        {
            return new OperationResultContract(false, $"Message with id: {messageId} does not exists in system");
        }
        message.ViewStatus = MessageViewStatusEnum.ViewedByReceiver;
        await messageRepository.UpdateAsync(message);

        return OperationResultContract.ResSuccess("");
    }

    public async Task<GetForwardMessageFormContract> ForwardMessageForm(Guid messageId, Guid missionId, Guid roleId)
    {
        return await messageForwardingSubservice.GetForm(messageId, missionId, roleId);
    }

    /// <summary>
    /// Reports success once the forwarding call returns. Failures reach the caller only as
    /// exceptions from the service.
    /// </summary>
    public async Task<OperationResultContract> ForwardMessage(ForwardMessageContract forwardMessageContract)
    {
        await messageForwardingSubservice.ForwardMessage(forwardMessageContract);
        return OperationResultContract.ResSuccess("");
    }

    /// <summary>
    /// Runs in order: external id check, message type requirement, type resolution or creation,
    /// then Add. Each step can end the call early with its own result.
    /// </summary>
    public async Task<AddOperationResultContract> AddUpdate(MessageLogicRestApiContract model, Guid missionId)
    {
        if (!await IsExternalIdUnique(model.ExternalId, missionId))
        {
            // When the external id already exists, this returns without changes. The result has an
            // empty id and its success flag set to true.
            return new AddOperationResultContract(Guid.Empty, true, "Message with this ExternalId already exists. No update was made.");
        }

        // At least one of type name, type id or type contract is required.
        if (string.IsNullOrWhiteSpace(model.MessageTypeName) && model.MessageTypeId == null && model.MessageTypeRestApiContract == null)
        {
            return new AddOperationResultContract(null, false, $"{nameof(model.MessageTypeName)} or {nameof(model.MessageTypeId)} or MessageTypeRestApiContract is required.");
        }

        var existingMessageTypeId = await GetExistingMessageTypeId(model.MessageTypeName, model.MessageTypeId);

        // A new type is created only when no type was found and a type contract was sent. So a
        // null id with no type contract does not enter this block and is rejected by the check
        // below.
        if ((existingMessageTypeId is null || existingMessageTypeId == Guid.Empty) && model.MessageTypeRestApiContract != null)
        {
            var newMessageType = await this.messageTypeTypeService.Add(model.MessageTypeRestApiContract);
            // Creation counts only when the service reports success and returns a non-empty id.
            if (newMessageType.Success && newMessageType.Id != Guid.Empty)
            {
                existingMessageTypeId = newMessageType.Id;
            }
            else
            {
                return new AddOperationResultContract(null, false, "Failed to create new MessageType.");
            }
        }

        // Reached with no id when no type matched and no type contract was sent to create one.
        if (existingMessageTypeId == null || existingMessageTypeId == Guid.Empty)
        {
            return new AddOperationResultContract(null, false, "MessageType not found and could not be created.");
        }

        // The resolved id is written into the model, which is then added as a regular
        // MessageRestApiContract.
        model.MessageTypeId = existingMessageTypeId;
        return await Add(model, missionId);
    }

    /// <summary>
    /// Looks up by id first and falls back to name. For example, an id X that matches no row but a
    /// name "Alarm" that exists with id Y returns Y. When several types share a name, whichever the
    /// first-or-default query yields is used.
    /// </summary>
    private async Task<Guid?> GetExistingMessageTypeId(string messageTypeName, Guid? messageTypeId)
    {
        Guid? existingId = null;
        if (string.IsNullOrWhiteSpace(messageTypeName) && messageTypeId == null)
        {
            return null;
        }
        if (messageTypeId != null && messageTypeId != Guid.Empty)
        {
            // Yields null when no type has this id, which lets the name lookup below run.
            existingId = (await messageTypeRepository.GetSingleByIdAsync(messageTypeId.Value))?.Id;
        }

        if ((existingId == null || existingId == Guid.Empty) && !string.IsNullOrWhiteSpace(messageTypeName))
        {
            existingId = (await messageTypeRepository.GetFirstOrDefaultAsync(x => x.Name == messageTypeName))?.Id;
        }

        return existingId;
    }
}
