/*
 * Adds messages typed in by users and received from an API, stores messages replayed during
 * initial synchronization, and builds the data a message form needs. That form data covers types,
 * senders, receivers, enum choices, preselected roles and the user's diary-mode settings.
 * AddMessage and AddApiMessage each open a shared synchronization scope and then a shared data
 * context scope, so the subservices they call and the event published at the end run inside the
 * same scopes. While a synchronization event is being handled, the simulation deployment date sent
 * with the contract is taken as it is and validation is skipped. Otherwise the date is
 * recalculated for the mission and checked by the scheduler validation service. AddInitialMessage
 * deserializes JSON by a type tag, remaps foreign keys through the NoneExists resolver services
 * and clears navigation properties before handing the entity to its repository.
 */
using System.Linq.Expressions;

using Autofac;

using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using static Common.Roles.RoleRights;

using Contracts.Messages;

using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Crm;
using DomainModel.Entitites.Messages;
using DomainModel.Helpers;

using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.Senders;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Simulation.Scheduler;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;

using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using JsonConverters;

using MediatR;

using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

using Newtonsoft.Json;

using Services.NonExistsResolver;

namespace DomainServices.Services.Messages
{
    /// <summary>
    /// Implements IMessageService. The class keeps no state beyond its injected dependencies, so
    /// each call depends only on its arguments, the current user session, the license, settings and
    /// repositories.
    /// </summary>
    internal class MessageService : IMessageService
    {
        /// <summary>
        /// The five NoneExists resolvers are used only while storing initial synchronization data.
        /// Each ResolveIfNotExists result replaces the id it was given before the entity is added.
        /// </summary>
        private readonly NoneExistsMessageSubTypeResolverService noneExistsMessageSubTypeResolverService;
        private readonly NoneExistsMessageTypeResolverService noneExistsMessageTypeResolverService;
        private readonly NoneExistsDepartmentResolverService noneExistsDepartmentResolverService;
        private readonly NoneExistsRoleResolverService noneExistsRoleResolverService;
        private readonly NoneExistsUserResolverService noneExistsUserResolverService;
        private readonly IRepository<Role> roleRepository;
        private readonly IRepository<DepartmentStation> departmentStationRepository;
        private readonly IRepository<MessageNumber> messageNumberRepository;
        private readonly IRepository<MessageRelation> messageRelationRepository;
        private readonly IRepository<PlannedMessage> plannedMessageRepository;
        private readonly IRepository<CrmTask> crmTaskRepository;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageCreationSubservice messageCreationSubservice;
        private readonly IRepository<MessageSender> messageSenderRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        private readonly IRepository<PredefinedMessage> predefinedMessageRepository;
        private readonly IRepository<DomainModel.Entitites.Messages.MessageType> messageTypeRepository;
        private readonly IRepository<DomainModel.Entitites.Messages.MessageSubType> messageSubTypeRepository;
        private readonly IMessageReceiverSubservice messageReceiverSubservice;
        private readonly IMessageSenderSubservice messageSenderSubservice;
        private readonly IRoleConfigurationManager roleConfigurationManager;
        /// <summary>
        /// Its shared data context scope lets the calls made inside AddMessage, AddApiMessage and
        /// GetMessageTypesContract work on one data context.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMessageAttachmentSubservice messageAttachmentSubservice;
        private readonly IMessageAddingSubservice messageAddingSubservice;
        private readonly IUserSessionManager userSessionManager;
        private readonly ILicenseManager licenseManager;
        private readonly IEmailService mailService;
        private readonly IMessageAttachmentService messageAttachmentService;
        /// <summary>
        /// Provides the shared synchronization scope and the context whose
        /// IsHandlingSynchronizationEvent flag decides how simulation deployment dates are chosen
        /// and validated.
        /// </summary>
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
        private readonly IAttachmentValidationService attachmentValidationService;
        private readonly IUserPermissionService userPermissionService;
        private readonly ISimulationSchedulerValidationService simulationSchedulerValidationService;
        /// <summary>
        /// Gives the calculated current UTC time for a mission, which becomes the deployment date
        /// when a user adds a message by hand.
        /// </summary>
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly ISiteSettingsProvider siteSettingsProvider;

        /// <summary>
        /// Every dependency is injected and stored as given, with no null checks.
        /// </summary>
        public MessageService(
            NoneExistsMessageSubTypeResolverService noneExistsMessageSubTypeResolverService,
            NoneExistsMessageTypeResolverService noneExistsMessageTypeResolverService,
            NoneExistsDepartmentResolverService noneExistsDepartmentResolverService,
            NoneExistsRoleResolverService noneExistsRoleResolverService,
            NoneExistsUserResolverService noneExistsUserResolverService,
            IRepository<Role> roleRepository,
            IRepository<DepartmentStation> departmentStationRepository,
            IRepository<MessageNumber> messageNumberRepository,
            IRepository<MessageRelation> messageRelationRepository,
            IRepository<PlannedMessage> plannedMessageRepository,
            IRepository<CrmTask> crmTaskRepository,
            IRepository<Message> messageRepository,
            IMessageCreationSubservice messageCreationSubservice,
            IRepository<MessageSender> messageSenderRepository,
            IRepository<MessageReceiver> messageReceiverRepository,
            IRepository<PredefinedMessage> predefinedMessageRepository,
            IRepository<DomainModel.Entitites.Messages.MessageType> messageTypeRepository,
            IRepository<DomainModel.Entitites.Messages.MessageSubType> messageSubTypeRepository,
            IMessageReceiverSubservice messageReceiverSubservice,
            IMessageSenderSubservice messageSenderSubservice,
            IRoleConfigurationManager roleConfigurationManager,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMessageAttachmentSubservice messageAttachmentSubservice,
            IMessageAddingSubservice messageAddingSubservice,
            IUserSessionManager userSessionManager,
            ILicenseManager licenseManager,
            IEmailService mailService,
            IMessageAttachmentService messageAttachmentService,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageSynchronizationSubservice messageSynchronizationSubservice,
            IAttachmentValidationService attachmentValidationService,
            IUserPermissionService userPermissionService,
            ISimulationSchedulerValidationService simulationSchedulerValidationService,
            IMessageDateTimeProvider messageDateTimeProvider,
            ISiteSettingsProvider siteSettingsProvider)
        {
            this.noneExistsMessageSubTypeResolverService = noneExistsMessageSubTypeResolverService;
            this.noneExistsMessageTypeResolverService = noneExistsMessageTypeResolverService;
            this.noneExistsDepartmentResolverService = noneExistsDepartmentResolverService;
            this.noneExistsRoleResolverService = noneExistsRoleResolverService;
            this.noneExistsUserResolverService = noneExistsUserResolverService;
            this.roleRepository = roleRepository;
            this.departmentStationRepository = departmentStationRepository;
            this.messageNumberRepository = messageNumberRepository;
            this.messageRelationRepository = messageRelationRepository;
            this.plannedMessageRepository = plannedMessageRepository;
            this.crmTaskRepository = crmTaskRepository;
            this.messageRepository = messageRepository;
            this.messageCreationSubservice = messageCreationSubservice;
            this.messageSenderRepository = messageSenderRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.predefinedMessageRepository = predefinedMessageRepository;
            this.messageTypeRepository = messageTypeRepository;
            this.messageSubTypeRepository = messageSubTypeRepository;
            this.messageReceiverSubservice = messageReceiverSubservice;
            this.messageSenderSubservice = messageSenderSubservice;
            this.roleConfigurationManager = roleConfigurationManager;
            this.dataContextProvider = dataContextProvider;
            this.messageAttachmentSubservice = messageAttachmentSubservice;
            this.messageAddingSubservice = messageAddingSubservice;
            this.userSessionManager = userSessionManager;
            this.licenseManager = licenseManager;
            this.mailService = mailService;
            this.messageAttachmentService = messageAttachmentService;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageSynchronizationSubservice = messageSynchronizationSubservice;
            this.attachmentValidationService = attachmentValidationService;
            this.userPermissionService = userPermissionService;
            this.simulationSchedulerValidationService = simulationSchedulerValidationService;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.siteSettingsProvider = siteSettingsProvider;
        }

        #region Public functions

        /// <summary>
        /// Returns the adding subservice's result, or a failed result carrying the validation
        /// outcome. In the failure case nothing is added and no synchronization event is published.
        /// </summary>
        public async Task<AddMessageResultContract> AddMessage(AddMessageContract addMessageContract)
        {
            // The synchronization scope is opened first and the data context scope second, so they
            // are disposed in reverse order after the event has been published.
            using (messageSynchronizationContextProvider.CreateSharedScope())
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // The session is read before the argument check, and its DepartmentStationId is
                // used later to decide ShouldBeSent.
                var currentUserSession = await userSessionManager.GetCurrentUserSession();
                ArgumentNullException.ThrowIfNull(addMessageContract, nameof(addMessageContract));

                // Kept so that, after adding, it can be written back into the contract, and the
                // published event then carries this date rather than the one the caller sent.
                var messageDeploymentDate = await GetSimulationMessageDeploymentDate(addMessageContract);

                // Attachments are fully created before the DTO exists: document archive
                // attachments first, then uploaded files. ToDto receives them together with the
                // deployment date.
                var messageDto = addMessageContract.ToDto(
                    await GetAttachments(addMessageContract),
                    await GetSimulationMessageDeploymentDate(addMessageContract));

                // Only messages that carry a simulation deployment are validated. Plain messages
                // go straight to the adding subservice.
                if (messageDto.SimulationMessageDeployment != null)
                {
                    var validationResult = await ValidateSimulationMessageDeployment(messageDto.SimulationMessageDeployment);
                    if (!validationResult.Success)
                    {
                        return new AddMessageResultContract
                        {
                            Success = false,
                            SimulationMessageDeploymentResult = validationResult
                        };
                    }
                }

                // RoleId must have a value. Reading .Value on a null nullable throws
                // InvalidOperationException before anything is added.
                var result = await messageAddingSubservice.AddMessage(messageDto, addMessageContract.RoleId!.Value);

                // The DTO is checked rather than the contract, and the contract's deployment is
                // then dereferenced with the null-forgiving operator.
                if (messageDto.SimulationMessageDeployment != null)
                    addMessageContract.SimulationMessageDeployment!.Date = messageDeploymentDate;

                // ShouldBeSent is the negation of the email settings check for the user's
                // department station. It is set just before publishing, so receivers of the event
                // see it.
                addMessageContract.ShouldBeSent = !mailService.HasEmailSettingsForDepartmentOrDefault(currentUserSession.DepartmentStationId);

                // The event is published only after the message was added, and inside both scopes.
                await messageSynchronizationSubservice.PublishAddMessageEvent(addMessageContract);

                return result;
            }
        }

        /// <summary>
        /// Used by AddApiMessage to publish the API variant of the add event through the
        /// synchronization subservice.
        /// </summary>
        private async Task PublishAddMessageFromApiEvent(AddApiMessageContract contract)
        {
            await messageSynchronizationSubservice.PublishAddMessageFromApiEvent(contract);
        }

        /// <summary>
        /// Combines the license, the overview read permission, the user's active rights, the role
        /// functions and a site setting into the message configuration.
        /// </summary>
        public async Task<MessageUserConfiguration> GetConfiguration()
        {
            var userSessionContract = await userSessionManager.GetCurrentUserSession();

            var license = await licenseManager.GetLicense();
            // Overview read permission gates the diary flags. When it is false, IsOverviewEnabled,
            // CanChangeDiaryMode and StartInDiaryMode are all false.
            var isOverviewEnabled = (await userPermissionService
                                        .GetMissionModulePermissions())
                                    .Overview.CanRead;

            // Taken as it is from the site setting. It is not combined with any license or
            // permission.
            var isCommentingDisabled = await siteSettingsProvider
                .GetValueAsync(v => v.DisableCommentsWhenAddingMessageSetting);

            // Example: MessagesFullMode off and overview readable gives StartInDiaryMode true and
            // CanChangeDiaryMode false. ShouldStartInDiaryMode is awaited only when
            // MessagesFullMode is on, because the || short-circuits.
            return new MessageUserConfiguration
            {
                IsOverviewEnabled = isOverviewEnabled,
                CanChangeDiaryMode = license.Features.MessagesFullMode
                                     && GetCanChangeDiaryMode(userSessionContract)
                                     && isOverviewEnabled,
                StartInDiaryMode = (!license.Features.MessagesFullMode
                                    || await ShouldStartInDiaryMode(userSessionContract))
                                   && isOverviewEnabled,
                IsCommentingDisabled = isCommentingDisabled,
                CanPauseOverview = GetCanPauseOverview(userSessionContract)
            };
        }

        /// <summary>
        /// Returns the given predicate ANDed with a sender or receiver text filter. isSender
        /// selects which side of the message is compared, and filters holds the accepted texts plus
        /// optional marker entries.
        /// </summary>
        public Expression<Func<Message, bool>> CreateRoleDepartmentFilter(
            Expression<Func<Message, bool>> predicate,
            List<string> filters,
            bool isSender)
        {
            // The conditional operator binds looser than ||, so the empty_sender and
            // empty_receiver checks belong only to the non-processing-note branch. Processing
            // notes are matched solely by their parent message's text. Example: isSender false
            // with filters ["empty_receiver"] matches an ordinary message whose ReceiverId is
            // null.
            return predicate.And(message =>
                (int)message.Category == (int)MessageCategoryEnum.ProcessingNote
                    ? filters.Contains(isSender
                        ? message.ParentMessage!.Sender!.Text
                        : message.ParentMessage!.Receiver!.Text)
                    : filters.Contains(isSender ? message.Sender!.Text : message.Receiver!.Text)
                      || (isSender && filters.Contains("empty_sender") && message.SenderId == null)
                      || (!isSender && filters.Contains("empty_receiver") && message.ReceiverId == null));
        }

        /// <summary>
        /// Builds the full message form for one role in a mission. It needs the role's
        /// configuration, the user's department station and the license.
        /// </summary>
        public async Task<GetMessageFormContract> GetForm(Guid missionId, Guid roleId)
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();

            // roleId is looked up with the indexer four times, so the role must be present in the
            // role configurations.
            var isRadio = roleConfigurations[roleId].IsRadio;
            // A role whose functions include NotByPassQualityManager is treated as forced through
            // a quality manager. Together with IsRadio, this decides the receiver preselection.
            var isForceQM = roleConfigurations[roleId].Functions.HasFlag(RoleFunctionEnum.NotByPassQualityManager);
            var isQualityManager = roleConfigurations[roleId].IsQualityManager;
            var roleMessageRights = (EMessageTasksRights)roleConfigurations[roleId].MessageRights;
            // The In right grants incoming direction and the Read right grants outgoing direction.
            // Both feed the direction list and the message type filter.
            var hasAccessToIncomingMessages = roleMessageRights.HasFlag(EMessageTasksRights.In);
            var hasAccessToOutgoingMessages = roleMessageRights.HasFlag(EMessageTasksRights.Read);
            var messageTypes = await GetMessageTypesContract(
                missionId,
                hasAccessToIncomingMessages,
                hasAccessToOutgoingMessages);

            var transportWays = await GetTransportWays();

            // Predefined texts are read for every message type with no filter. The client relates
            // them through MessageTypeId.
            var predefinedMessages = await predefinedMessageRepository.GetAll()
                                                                      .Select(
                                                                          a => new PredefinedMessageContract
                                                                          {
                                                                              Text = a.Text,
                                                                              MessageTypeId = a.MessageTypeId
                                                                          })
                                                                      .ToListAsync();

            // Of all message statuses, only Completed, Canceled and InProcess are offered on the
            // form.
            var messageStatuses = MessageStatusEnumHelper.GetMessageStatuses()
                                                         .Where(x => x == MessageStatusEnum.Completed
                                                                     || x == MessageStatusEnum.Canceled
                                                                     || x == MessageStatusEnum.InProcess)
                                                         .Select(
                                                             m => new MessageEnumContract
                                                             {
                                                                 Id = (int)m,
                                                                 Name = m.ToString(),
                                                                 TranslationKey = m.GetTranslationKey()
                                                             })
                                                         .ToList();

            // Of all accuracies, only Exact and Content are offered.
            var messageAccuracies = MessageAccuracyEnumHelper.GetMessageAccuracies()
                                                             .Where(
                                                                 x => x == MessageAccuracyEnum.Exact
                                                                      || x == MessageAccuracyEnum.Content)
                                                             .Select(
                                                                 m => new MessageEnumContract
                                                                 {
                                                                     Id = (int)m,
                                                                     Name = m.ToString(),
                                                                     TranslationKey = m.GetTranslationKey()
                                                                 })
                                                             .ToList();

            // Every CoordinatesTypesEnum value is offered, each with its name and translation key.
            var coordinateTypes = Enum.GetValues(typeof(CoordinatesTypesEnum))
                                      .Cast<CoordinatesTypesEnum>()
                                      .Select(
                                          c => new MessageEnumContract
                                          {
                                              Id = (int)c,
                                              Name = c.ToString(),
                                              TranslationKey = c.GetTranslationKey()
                                          })
                                      .ToList();

            // Where and Select are deferred here. The role configuration lookups run again each
            // time the sequence is enumerated: in GetSelectedReceiverRole and in the Any below.
            var idsOfActiveQualityManagerRoles = (await userSessionManager.GetCurrentDepartmentActiveRolesInMission(missionId))
                                                 .Where(x => roleConfigurations[x.RoleId].IsQualityManager)
                                                 .Select(x => x.RoleId);

            // The user's department station scopes both the senders and the receivers.
            // GetReceivers receives it as its departmentId.
            var senders = await GetSenders(missionId, currentUserSession.DepartmentStationId);
            var receivers = await GetReceivers(missionId, currentUserSession.DepartmentStationId);

            // Only the per-message total in megabytes is taken from the local drive attachment
            // size setting.
            var maximumAttachmentSizeFromLocalDriveInMegabytes = (await siteSettingsProvider
                .GetValueAsync(v => v.MaximumAttachmentSizeFromLocalDriveDatabaseSetting))
                .MessageTotalLimitInMegabytes;

            // Both preselections are computed from the lists built above, so they can only point
            // at senders or receivers the form actually offers.
            return new GetMessageFormContract
            {
                MessageDirections = GetMessageDirections(
                    hasAccessToIncomingMessages,
                    hasAccessToOutgoingMessages),
                MessagePriorities = GetMessagePriorities(),
                MessageTransportWays = transportWays,
                MessageTypes = messageTypes,
                Receivers = receivers,
                Senders = senders,
                PredefinedMessages = predefinedMessages,
                MessageStatuses = messageStatuses,
                MessageAccuracies = messageAccuracies,
                CoordinateTypes = coordinateTypes,
                SelectedSenderRole = GetSelectedSenderRole(senders, isRadio, roleId),
                SelectedReceiverRole = GetSelectedReceiverRole(
                    receivers, isRadio, isForceQM, currentUserSession, idsOfActiveQualityManagerRoles),
                IsQualityManager = isQualityManager,
                IsRadio = isRadio,
                IsQualityManagerOnline = idsOfActiveQualityManagerRoles.Any(),
                MaximumAttachmentSizeFromLocalDrive = new MaximumAttachmentSizeFromLocalDriveContract(
                    maximumAttachmentSizeFromLocalDriveInMegabytes)
            };
        }

        /// <summary>
        /// Sorts the possible senders into lists by their concrete contract type. A sender of any
        /// other type appears in none of the lists.
        /// </summary>
        public async Task<GetMessageFormSendersContract> GetSenders(Guid missionId, Guid? departmentStationId)
        {
            var possibleSenders = await messageSenderSubservice.GetMessagePossibleSenders(
                missionId, departmentStationId);

            // Materialized once, so the five OfType passes below do not enumerate the subservice
            // result repeatedly.
            var messageSenders = possibleSenders.ToList();

            return new GetMessageFormSendersContract
            {
                RoleSenders = messageSenders.OfType<MessageRoleSenderContract>().ToList(),
                OrganogramAreaSenders = messageSenders.OfType<MessageOrganogramAreaSenderContract>().ToList(),
                ResourceSenders = messageSenders.OfType<MessageResourceSenderContract>().ToList(),
                MissionStatusSenders = messageSenders.OfType<MessageMissionStatusSenderContract>().ToList(),
                MessageTextSenders = messageSenders.OfType<MessageTextSenderContract>().ToList()
            };
        }

        /// <summary>
        /// Returns the possible receivers in a mission, limited by the user's AllowedRecipients
        /// right and split by contract type.
        /// </summary>
        public async Task<GetMessageFormReceiversContract> GetReceivers(Guid missionId, Guid? departmentId)
        {
            // The allowed recipients right is converted by MessageReceiverTypeFilter.FromRights,
            // so filtering happens in the receiver subservice rather than here.
            var rights = (await userPermissionService.GetMissionModulePermissions()).Messages.AllowedRecipients;

            // Materialized once, because the returned contract filters this list eleven times by
            // type.
            var possibleReceivers =
                (await messageReceiverSubservice.GetMessagePossibleReceivers(
                    missionId,
                    departmentId,
                    MessageReceiverTypeFilter.FromRights(rights))).ToList();

            // Role receivers are partitioned by the IsExternal and IsDorbevex flags. A role with
            // both flags set appears in both the external and the Dorbevex lists, and never in
            // RoleReceivers. These role sequences stay lazy, unlike the ones ending in ToList.
            return new GetMessageFormReceiversContract
            {
                DepartmentReceivers = possibleReceivers.OfType<MessageDepartmentReceiverContract>(),
                ExternalRoleReceivers = possibleReceivers.OfType<MessageRoleReceiverContract>()
                                                         .Where(r => r.IsExternal),
                DorbevexRoleReceivers = possibleReceivers.OfType<MessageRoleReceiverContract>()
                                                        .Where(r => r.IsDorbevex),
                RoleReceivers = possibleReceivers.OfType<MessageRoleReceiverContract>()
                                                 .Where(r => !r.IsExternal && !r.IsDorbevex),
                OrganogramAreaReceivers = possibleReceivers.OfType<MessageOrganogramAreaReceiverContract>()
                                                           .ToList(),
                ReceiverGroups = possibleReceivers.OfType<MessageGroupReceiverContract>().ToList(),
                ResourceReceivers = possibleReceivers.OfType<MessageResourceReceiverContract>().ToList(),
                MissionStatusReceivers = possibleReceivers.OfType<MessageMissionStatusReceiverContract>()
                                                          .ToList(),
                MessageTextReceivers = possibleReceivers.OfType<MessageTextReceiverContract>().ToList(),
                MissionReceivers = possibleReceivers.OfType<MessageMissionReceiverContract>().ToList()
            };
        }

        /// <summary>
        /// Builds a receiver contract for video documentation with three lists only: online
        /// internal roles, organogram areas and departments. The other receiver lists keep whatever
        /// the contract initializes them to.
        /// </summary>
        public async Task<GetMessageFormReceiversContract> GetVideoDokumentationReceivers(
            Guid missionId,
            Guid? departmentId)
        {
            var possibleReceivers =
                await messageReceiverSubservice.GetVideodokumentationPossibleReceivers(missionId, departmentId);

            // Role receivers must be neither external nor Dorbevex and must be Online. Offline
            // roles and roles with either flag are dropped.
            return new GetMessageFormReceiversContract
            {
                RoleReceivers = possibleReceivers.OfType<MessageRoleReceiverContract>().Where(
                                                     r => !r.IsExternal && !r.IsDorbevex &&
                                                          r.Availability == MessageReceiverAvailabilityEnum.Online)
                                                 .ToList(),
                OrganogramAreaReceivers = possibleReceivers.OfType<MessageOrganogramAreaReceiverContract>()
                                                           .ToList(),
                DepartmentReceivers = possibleReceivers.OfType<MessageDepartmentReceiverContract>().ToList()
            };
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Creates attachment DTOs in a fixed order: document archive attachments, document archive
        /// message attachments, then uploaded files. Empty or null collections add nothing.
        /// </summary>
        private async Task<List<MessageAttachmentDto>> GetAttachments(AddMessageContract addMessageContract)
        {
            var attachments = new List<MessageAttachmentDto>();

            if (addMessageContract.DocumentArchiveAttachments != null)
            {
                foreach (var documentArchiveAttachment in addMessageContract.DocumentArchiveAttachments)
                {
                    attachments.Add(
                        await messageAttachmentSubservice.CreateDocumentArchiveAttachment(
                            documentArchiveAttachment.ToDto()));
                }
            }

            if (addMessageContract.DocumentArchiveMessageAttachments != null)
            {
                foreach (var documentArchiveMessageAttachment in addMessageContract
                    .DocumentArchiveMessageAttachments)
                {
                    attachments.Add(
                        await messageAttachmentSubservice.CreateDocumentArchiveMessageAttachment(
                            documentArchiveMessageAttachment.ToDto()));
                }
            }

            // Files uploaded by the user take precedence. UploadedAttachmentsForSynchronization is
            // read only when UploadedAttachments is null, because of the else-if.
            if (addMessageContract.UploadedAttachments != null)
            {
                // The whole batch is validated for the Message owner before any file is copied or
                // created.
                await attachmentValidationService.Validate(
                    addMessageContract.UploadedAttachments, AttachmentOwnerEnum.Message);

                foreach (var uploadedAttachment in addMessageContract.UploadedAttachments)
                {
                    // Each uploaded file is copied into its own MemoryStream. The DTO owns that
                    // stream from here on.
                    var uploadedAttachmentDto = new MessageUploadedAttachmentDto
                    {
                        Name = uploadedAttachment.FileName,
                        FileStream = new MemoryStream(),
                        MimeType = uploadedAttachment.ContentType,
                        MissionId = addMessageContract.MissionId
                    };

                    await uploadedAttachment.CopyToAsync(uploadedAttachmentDto.FileStream);

                    try
                    {
                        attachments.Add(
                            await messageAttachmentSubservice.CreateUploadedAttachment(uploadedAttachmentDto));
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            else if (addMessageContract.UploadedAttachmentsForSynchronization != null)
            {
                foreach (var uploadedAttachment in addMessageContract.UploadedAttachmentsForSynchronization)
                {
                    // Synchronized uploads already hold their bytes, so the MemoryStream wraps
                    // Data directly and no copy step is needed.
                    var uploadedAttachmentDto = new MessageUploadedAttachmentDto
                    {
                        Name = uploadedAttachment.FileName,
                        FileStream = new MemoryStream(uploadedAttachment.Data),
                        MimeType = uploadedAttachment.ContentType,
                        MissionId = addMessageContract.MissionId
                    };

                    attachments.Add(
                        await messageAttachmentSubservice.CreateUploadedAttachment(uploadedAttachmentDto));
                }
            }

            return attachments;
        }

        /// <summary>
        /// Example: incoming true and outgoing false gives one entry, Incoming. With both false the
        /// list is empty, and with both true the order is Incoming, Outgoing.
        /// </summary>
        private List<MessageEnumContract> GetMessageDirections(
            bool hasAccessToIncomingMessages,
            bool hasAccessToOutgoingMessages)
        {
            var directions = new List<MessageDirectionEnum>();

            if (hasAccessToIncomingMessages) directions.Add(MessageDirectionEnum.Incoming);
            if (hasAccessToOutgoingMessages) directions.Add(MessageDirectionEnum.Outgoing);

            return directions.Select(
                                 a => new MessageEnumContract
                                     { Id = (int)a, Name = a.ToString(), TranslationKey = a.GetTranslationKey() })
                             .ToList();
        }

        /// <summary>
        /// Every priority value is offered. EnumImageContract wraps each one, so no name or
        /// translation key is set here.
        /// </summary>
        private List<EnumImageContract<MessagePriorityEnum>> GetMessagePriorities()
        {
            return Enum.GetValues(typeof(MessagePriorityEnum))
                       .Cast<MessagePriorityEnum>()
                       .Select(p => new EnumImageContract<MessagePriorityEnum>(p))
                       .ToList();
        }

        /// <summary>
        /// Loads the message types visible for the mission and the role's directions, with their
        /// subtypes, To and Cc receivers and default sender role. The types are sorted by name.
        /// </summary>
        private async Task<List<MessageTypeContract>> GetMessageTypesContract(
            Guid missionId,
            bool hasAccessToIncomingMessages,
            bool hasAccessToOutgoingMessages)
        {
            // Opens a shared data context scope so that the subtype, type and role queries below
            // run on one data context.
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // Without the AdministrationMessageSubType license feature no subtypes are read,
                // so every type's Children list is empty. Otherwise only subtypes with no
                // DeleteDate are used.
                var messageSubTypes = !(await licenseManager.GetLicense()).Features.AdministrationMessageSubType
                    ? new List<DomainModel.Entitites.Messages.MessageSubType>()
                    : await messageSubTypeRepository
                              .GetMany(st => st.DeleteDate == null)
                              .ToListAsync();

                // Receivers with their roles and the default sender role are eager-loaded, because
                // SplitReceivers reads Role.Name and the Sender contract reads
                // DefaultSenderRole.Name.
                var messageTypeEntities = await messageTypeRepository
                                                .GetMany(CreatePredicateForMessageTypes(
                                                    missionId,
                                                    hasAccessToIncomingMessages,
                                                    hasAccessToOutgoingMessages))
                                                .Include(x => x.Receivers!)
                                                .ThenInclude(x => x.Role!)
                                                .Include(x => x.DefaultSenderRole)
                                                .ToListAsync();

                var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();

                // Role ids whose functions include DorbevexRole. SplitReceivers uses this list to
                // flag each receiver.
                var idsOfDorbevexRoles = roleConfigurations
                                        .Where(r =>
                                        {
                                            var roleFunctions =
                                                new RoleFunctions(r.Value.Functions);
                                            return roleFunctions.DorbevexRole;
                                        })
                                        .Select(r => r.Key).ToList();
                // Role ids whose functions include ExternalRole, used the same way as the Dorbevex
                // list. A role can be in both lists.
                var idsOfExternalRoles = roleConfigurations
                                         .Where(r =>
                                         {
                                             var roleFunctions =
                                                 new RoleFunctions(r.Value.Functions);
                                             return roleFunctions.ExternalRole;
                                         })
                                         .Select(r => r.Key).ToList();

                var messageTypes = new List<MessageTypeContract>();
                foreach (var messageType in messageTypeEntities)
                {
                    // Splits the type's configured receivers into To and Cc lists, each sorted by
                    // name.
                    var (to, cc) =
                        SplitReceivers(messageType.Receivers!, idsOfDorbevexRoles, idsOfExternalRoles);

                    // Children are matched in memory by MessageTypeId equal to this type's id, so
                    // MessageTypeId!.Value always has a value for the selected subtypes.
                    var type = new MessageTypeContract
                    {
                        Id = messageType.Id,
                        Name = messageType.Name,
                        Accuracy = messageType.Accuracy,
                        Direction = messageType.Direction,
                        Priority = messageType.Priority,
                        Status = messageType.Status,
                        TransportWay = messageType.TransportWay,
                        Color = new BasicColorEnumContract(messageType.Color),
                        Receivers = to,
                        CcReceivers = cc,
                        Children = messageSubTypes
                                  .Where(x => x.MessageTypeId == messageType.Id)
                                  .Select(
                                      x => new MessageSubTypeContract
                                          { Id = x.Id, Name = x.Name, ParentTypeId = x.MessageTypeId!.Value })
                                  .ToList(),
                        IsNote = messageType.IsNote,
                        IsDefaultForDiary = messageType.IsDefaultForDiary,
                        VisibleInDiaryMode = messageType.VisibleInDiaryMode,
                        VisibleInNormalMode = messageType.VisibleInNormalMode,
                        Sender = messageType.DefaultSenderRoleId is not { } id
                            ? null
                            : new MessageRoleSenderContract
                            {
                                Id = id,
                                Name = messageType.DefaultSenderRole!.Name
                            }
                    };

                    messageTypes.Add(type);
                }

                // Types are sorted by name after being built, so the entity query order does not
                // matter.
                return messageTypes.OrderBy(x => x.Name).ToList();
            }
        }

        /// <summary>
        /// Selects types that are not deleted, or that are deleted but still used by a message in
        /// this mission, ANDed with the direction rule.
        /// </summary>
        protected Expression<Func<DomainModel.Entitites.Messages.MessageType, bool>> CreatePredicateForMessageTypes(
            Guid missionId,
            bool hasAccessToIncomingMessages,
            bool hasAccessToOutgoingMessages)
        {
            // Stays an unexecuted query. When the expression is translated, Contains becomes part
            // of the message type query instead of loading the ids first.
            var missionMessageTypes = messageRepository.GetAll()
                                                       .Where(m => m.MissionId == missionId)
                                                       .Select(m => m.MessageTypeId)
                                                       .Distinct();
            Expression<Func<DomainModel.Entitites.Messages.MessageType, bool>> predicate =
                messageType => messageType.DeleteDate == null || missionMessageTypes.Contains(messageType.Id);

            return predicate.And(CreateDirectionPredicateForMessageTypes(
                hasAccessToIncomingMessages, hasAccessToOutgoingMessages));
        }

        /// <summary>
        /// Types with no direction are always included. Incoming or outgoing access adds the
        /// matching direction, and each of them also adds note types.
        /// </summary>
        protected Expression<Func<DomainModel.Entitites.Messages.MessageType, bool>>
            CreateDirectionPredicateForMessageTypes(bool hasAccessToIncomingMessages,
                bool hasAccessToOutgoingMessages)
        {
            // Example: incoming access only matches types with a null direction, Incoming types
            // and notes. An Outgoing type that is not a note is excluded. With neither right, only
            // null-direction types match.
            Expression<Func<DomainModel.Entitites.Messages.MessageType, bool>> predicate = messageType =>
                messageType.Direction == null;
            if (hasAccessToIncomingMessages)
            {
                predicate = predicate.Or(messageType =>
                    ((int?)messageType.Direction == (int)MessageDirectionEnum.Incoming) ||
                    messageType.IsNote);
            }

            if (hasAccessToOutgoingMessages)
            {
                predicate = predicate.Or(messageType =>
                    ((int?)messageType.Direction == (int)MessageDirectionEnum.Outgoing) ||
                    messageType.IsNote);
            }

            return predicate;
        }

        private async Task<DateTime?> GetSimulationMessageDeploymentDate(
            AddMessageContract addMessageContract)
        {
            // We need to get date in user mission timezone only when he is interacting with app manually (not
            // synchronizing).
            if (addMessageContract.SimulationMessageDeployment == null) return null;

            // createIfNecessary is false, so the context can be null. A null context counts as not
            // handling a synchronization event.
            var messageHandlingContext = messageSynchronizationContextProvider.GetContext(createIfNecessary: false);
            var isHandlingSynchronizationEvent = messageHandlingContext?.IsHandlingSynchronizationEvent ?? false;
            if (isHandlingSynchronizationEvent)
            {
                // During synchronization the date carried in the contract is kept, so the
                // receiving side stores the date chosen where the message was created.
                return addMessageContract.SimulationMessageDeployment.Date;
            }
            else
            {
                // For a user action the sent date is replaced by the mission's calculated current
                // UTC time.
                return await messageDateTimeProvider.GetCalculatedUtcNow(addMessageContract.MissionId);
            }
        }

        /// <summary>
        /// Returns success while a synchronization event is being handled, without validating.
        /// Otherwise it returns only the errors, success, or the warnings still awaiting
        /// confirmation.
        /// </summary>
        private async Task<SetSimulationMessageDateResultContract> ValidateSimulationMessageDeployment(
            SimulationMessageDeploymentDto simulationMessageDeployment)
        {
            var messageHandlingContext = messageSynchronizationContextProvider.GetContext(createIfNecessary: false);
            var isHandlingSynchronizationEvent = messageHandlingContext?.IsHandlingSynchronizationEvent ?? false;

            if (isHandlingSynchronizationEvent)
            {
                return new SetSimulationMessageDateResultContract
                {
                    Success = true
                };
            }

            // IsMessageDeployment is set so the scheduler validates this as a message deployment.
            // Id carries the deployment being checked.
            var validationResult = await simulationSchedulerValidationService.ValidateMessage(
                new ValidateSimulationMessageDateContract
                {
                    MissionId = simulationMessageDeployment.MissionId,
                    Date = simulationMessageDeployment.Date,
                    Id = simulationMessageDeployment.Id,
                    IsMessageDeployment = true
                });

            // Any error wins: only the error results are returned, with HasErrors set. Confirmed
            // warnings cannot bypass an error.
            if (validationResult.Any(x => x.IsError))
            {
                return new SetSimulationMessageDateResultContract
                {
                    HasErrors = true,
                    ValidationResults = validationResult.Where(x => x.IsError).ToList()
                };
            }

            // Warnings pass when there are none, or when every current result is among the
            // confirmed ones. Confirmed results are matched by equality.
            if (validationResult.Count() == 0 ||
                (simulationMessageDeployment.ConfirmedValidationResults != null &&
                 validationResult.All(simulationMessageDeployment.ConfirmedValidationResults.Contains)))
            {
                return new SetSimulationMessageDateResultContract
                {
                    Success = true
                };
            }

            // Success stays false here. Example: results W1 and W2 with only W1 confirmed return
            // both results; confirming both makes the next call succeed.
            return new SetSimulationMessageDateResultContract
            {
                ValidationResults = validationResult.ToList()
            };
        }

        /// <summary>
        /// Maps each configured receiver to a role receiver contract, sends it to Cc when IsCc is
        /// set and to To otherwise, and sorts both lists by name.
        /// </summary>
        private static (List<MessageRoleReceiverContract> To, List<MessageRoleReceiverContract> Cc)
            SplitReceivers(
                IEnumerable<MessageTypeReceiver> receivers,
                IEnumerable<Guid> idsOfDorbevexRoles,
                IEnumerable<Guid> idsOfExternalRoles)
        {
            var to = new List<MessageRoleReceiverContract>();
            var cc = new List<MessageRoleReceiverContract>();

            foreach (var receiver in receivers)
            {
                // Role must be loaded, because Name is read from it. Both flags are found by
                // linear Contains over the id lists.
                var receiverContract = new MessageRoleReceiverContract
                {
                    Id = receiver.RoleId,
                    Name = receiver.Role!.Name,
                    IsDorbevex = idsOfDorbevexRoles.Contains(receiver.RoleId),
                    IsExternal = idsOfExternalRoles.Contains(receiver.RoleId)
                };

                if (receiver.IsCc)
                {
                    cc.Add(receiverContract);
                }
                else
                {
                    to.Add(receiverContract);
                }
            }

            to = to.OrderBy(x => x.Name).ToList();
            cc = cc.OrderBy(x => x.Name).ToList();

            return (to, cc);
        }

        /// <summary>
        /// True as soon as any active role has the StartInDiaryMode function bit set. With no
        /// active roles the loop ends and the result is false.
        /// </summary>
        private async Task<bool> ShouldStartInDiaryMode(UserSessionContract userSessionContract)
        {
            var roleConfiguration = await roleConfigurationManager.GetRoleConfigurations();
            foreach (var role in userSessionContract.ActiveRoles)
            {
                if ((roleConfiguration[role.RoleId].Functions & RoleFunctionEnum.StartInDiaryMode) != 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Grants diary mode switching only through the Messages_CanChangeDiaryMode active right.
        /// GetConfiguration further requires full mode and overview access.
        /// </summary>
        private static bool GetCanChangeDiaryMode(UserSessionContract userSessionContract)
        {
            return userSessionContract.HasActiveRight(PermissionRightsEnum.Messages_CanChangeDiaryMode);
        }

        /// <summary>
        /// CanPauseOverview comes only from the Messages_CanPauseOverview active right, with no
        /// license or overview check.
        /// </summary>
        private static bool GetCanPauseOverview(UserSessionContract userSessionContract)
        {
            return userSessionContract.HasActiveRight(PermissionRightsEnum.Messages_CanPauseOverview);
        }

        /// <summary>
        /// Starts from every transport way and removes those whose license feature is off: Commsvr,
        /// Email, and TetraSds under LardisSupport. Example: only Email disabled returns every
        /// value except Email.
        /// </summary>
        private async Task<List<MessageEnumContract>> GetTransportWays()
        {
            var transportWays = Enum.GetValues(typeof(MessageTransportWayEnum))
                                    .Cast<MessageTransportWayEnum>();

            var license = await licenseManager.GetLicense();

            if (!license.Features.CommsvrSupport)
                transportWays = transportWays.Where(x => x != MessageTransportWayEnum.Commsvr);
            if (!license.Features.Email)
                transportWays = transportWays.Where(x => x != MessageTransportWayEnum.Email);
            if (!license.Features.LardisSupport)
                transportWays = transportWays.Where(x => x != MessageTransportWayEnum.TetraSds);

            return transportWays
                   .Where(x => license.Features.CommsvrSupport || x != MessageTransportWayEnum.Commsvr)
                   .Select(a => new MessageEnumContract
                       { Id = (int)a, Name = a.ToString(), TranslationKey = a.GetTranslationKey() })
                   .ToList();
        }

        /// <summary>
        /// Preselects a receiver only for radio roles that must go through a quality manager, and
        /// returns null for every other role. It can also return null when no active quality
        /// manager role is found.
        /// </summary>
        private MessageRoleReceiverContract GetSelectedReceiverRole(
            GetMessageFormReceiversContract receivers,
            bool isRadio,
            bool isForceQm,
            UserSessionContract currentUserSession,
            IEnumerable<Guid> idsOfActiveQualityManagerRoles)
        {
            if (isRadio && isForceQm)
            {
                // With a department station, the first active quality manager role under the
                // user's department receiver is tried first. If that gives nothing, the first such
                // role receiver in the same department is used.
                if (currentUserSession.DepartmentStationId.HasValue)
                    return receivers.DepartmentReceivers.FirstOrDefault(x =>
                                           x.Id == currentUserSession.DepartmentStationId.Value)
                                       ?.Children.OfType<MessageRoleReceiverContract>()
                                       .FirstOrDefault(x => x.Type == MessageReceiverKindEnum.Role &&
                                                            idsOfActiveQualityManagerRoles.Contains(x.Id))
                                   ?? receivers.RoleReceivers.FirstOrDefault(x =>
                                       x.DepartmentId == currentUserSession.DepartmentStationId.Value &&
                                       x.Type == MessageReceiverKindEnum.Role &&
                                       idsOfActiveQualityManagerRoles.Contains(x.Id));

                // Without a department station, any role receiver that is an active quality
                // manager role is taken. RoleReceivers never holds external or Dorbevex roles.
                return receivers.RoleReceivers.FirstOrDefault(s =>
                    idsOfActiveQualityManagerRoles.Contains(s.Id));
            }

            return null;
        }

        /// <summary>
        /// Radio roles get no preselected sender. Other roles get their own role when it appears
        /// among the role senders, and null otherwise.
        /// </summary>
        private MessageRoleSenderContract GetSelectedSenderRole(
            GetMessageFormSendersContract senders,
            bool isRadio,
            Guid roleId)
        {
            if (isRadio) return null;

            return senders.RoleSenders.FirstOrDefault(x => x.Id == roleId);
        }

        /// <summary>
        /// Creates a message sent through the API. It builds the receiver DTO from the contract's
        /// ids, creates the message in the given category, then publishes the API add event.
        /// </summary>
        public async Task<AddOperationResultContract> AddApiMessage(AddApiMessageContract addMessageContract)
        {
            using (messageSynchronizationContextProvider.CreateSharedScope())
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // The receiver is placed on the DTO before creation, so the creation subservice
                // stores it with the message.
                addMessageContract.MessageDto.Receiver = CreateMessageReceiverDto(addMessageContract);

                var id = await messageCreationSubservice.CreateMessage(
                    addMessageContract.Category,
                    addMessageContract.MessageDto);

                // ShouldBeSent is set to false after the message was created, so only the
                // published event carries it.
                addMessageContract.MessageDto.ShouldBeSent = false;

                await PublishAddMessageFromApiEvent(addMessageContract);

                // Always reports success with the new id. A failure in creation or publishing
                // surfaces as an exception rather than a false result.
                return new AddOperationResultContract(id, true);
            }
        }

        /// <summary>
        /// Picks one receiver kind in fixed priority: role with department, role, department,
        /// organogram area, mission resource, then plain text name. Returns null when none is set.
        /// Example: RoleId and OrganogramAreaId both set give a role receiver, and the area is
        /// ignored.
        /// </summary>
        private static MessageReceiverDto CreateMessageReceiverDto(AddApiMessageContract contract)
        {
            if (contract.ReceiverRoleId != null && contract.ReceiverDepartmentStationId != null)
            {
                return new RoleMessageReceiverDto(
                    contract.ReceiverRoleId.Value,
                    contract.ReceiverDepartmentStationId.Value,
                    contract.ReceiverName,
                    false);
            }

            if (contract.ReceiverRoleId != null)
            {
                return new RoleMessageReceiverDto(
                    contract.ReceiverRoleId.Value,
                    contract.ReceiverName,
                    false);
            }

            if (contract.ReceiverDepartmentStationId != null)
            {
                return new DepartmentMessageReceiverDto(
                    contract.ReceiverDepartmentStationId.Value,
                    contract.ReceiverName,
                    false);
            }

            if (contract.ReceiverOrganogramAreaId != null)
            {
                return new OrganogramAreaMessageReceiverDto(
                    contract.ReceiverOrganogramAreaId.Value,
                    contract.ReceiverName,
                    false);
            }

            if (contract.ReceiverMissionResourceId != null)
            {
                return new MissionResourceMessageReceiverDto(
                    contract.ReceiverMissionResourceId.Value,
                    contract.ReceiverName,
                    false);
            }

            if (!string.IsNullOrEmpty(contract.ReceiverName))
            {
                return new TextMessageReceiverDto(contract.ReceiverName, false);
            }

            return null;
        }

        /// <summary>
        /// Stores one replayed entity from initial synchronization. The contract's Type tag selects
        /// the entity and JsonData holds its serialized form. An unknown tag does nothing.
        /// </summary>
        public async Task AddInitialMessage(AddInitalMessageContract contract)
        {
            // Reference loops in the serialized graph are ignored, and the custom contract
            // resolver is used for every entity type below.
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                ContractResolver = new IgnoreJsonIgnoreContractResolver()
            };
            switch (contract.Type)
            {
                case MessageTyeEnum.Message:
                    CreateMessage(contract, settings);
                    break;
                case MessageTyeEnum.Planned:
                    CreatePlannedMessage(contract, settings);
                    break;
                case MessageTyeEnum.Relation:
                    CreateRelationMessage(contract, settings);
                    break;
                case MessageTyeEnum.Number:
                    CreateMessageNumbers(contract, settings);
                    break;
                case MessageTyeEnum.Attachment:
                    // Only attachment creation is awaited. The other branches only call
                    // synchronous repository Add.
                    await CreateMessageAttachment(contract, settings);
                    break;
            }
        }

        /// <summary>
        /// The name, MIME type and file type label come from the JSON, while the bytes and the
        /// owning message id come from the contract itself.
        /// </summary>
        private async Task CreateMessageAttachment(
            AddInitalMessageContract contract,
            JsonSerializerSettings settings)
        {
            var attachment = JsonConvert.DeserializeObject<MessageAttachmentContract>(contract.JsonData, settings);
            // When the name has no extension, FileTypeLabel is appended as it is. Example: name
            // "report" with a label ".pdf" becomes "report.pdf".
            if (string.IsNullOrEmpty(Path.GetExtension(attachment.Name)))
                attachment.Name = attachment.Name + attachment.FileTypeLabel;

            await messageAttachmentService.Add(
                new AddMessageAttachmentContract
                {
                    Content = contract.BinaryData,
                    MimeType = attachment.MimeType,
                    Name = attachment.Name,
                    MessageId = contract.MessageId
                });
        }

        /// <summary>
        /// The parent, message and mission navigations are cleared, so only their foreign keys link
        /// the number. Add then does not also track those related entities from the JSON.
        /// </summary>
        private void CreateMessageNumbers(AddInitalMessageContract contract, JsonSerializerSettings settings)
        {
            var messageNumber =
                JsonConvert.DeserializeObject<MessageNumber>(contract.JsonData, settings);
            messageNumber.Parent = null;
            messageNumber.Message = null;
            messageNumber.Mission = null;
            messageNumberRepository.Add(messageNumber);
        }

        /// <summary>
        /// Both message navigations are cleared, so the relation is stored through its two foreign
        /// keys alone.
        /// </summary>
        private void CreateRelationMessage(AddInitalMessageContract contract, JsonSerializerSettings settings)
        {
            var relation = JsonConvert.DeserializeObject<MessageRelation>(contract.JsonData, settings);
            relation.Message = null;
            relation.OtherMessage = null;
            messageRelationRepository.Add(relation);
        }

        private void CreatePlannedMessage(AddInitalMessageContract contract, JsonSerializerSettings settings)
        {
            var message = JsonConvert.DeserializeObject<PlannedMessage>(contract.JsonData, settings);

            //default user/role can not be created before initial synchronization
            if (messageReceiverRepository.Any(m => m.Id == message.CurrentSenderId))
                message.CurrentSender = null;
            // If a sender with OriginalSenderId already exists, the navigation is dropped and the
            // existing row is referenced by id. Otherwise the sender from the JSON stays attached
            // and is added with the message.
            if (messageSenderRepository.Any(m => m.Id == message.OriginalSenderId))
                message.OriginalSender = null;
            plannedMessageRepository.Add(message);
        }

        /// <summary>
        /// Remaps the creator, type and subtype ids through the resolvers and cuts back-references.
        /// Receiver, sender and CRM task are each kept for insertion only when no row with their id
        /// exists yet.
        /// </summary>
        private void CreateMessage(AddInitalMessageContract contract, JsonSerializerSettings settings)
        {
            var message = JsonConvert.DeserializeObject<Message>(contract.JsonData, settings);

            // Each creator id is replaced by the resolver's result and its navigation is cleared,
            // so the stored key is the resolved one.
            if (message.CreatorDepartmentStationId != null)
            {
                message.CreatorDepartmentStationId =
                    noneExistsDepartmentResolverService.ResolveIfNotExists(message.CreatorDepartmentStationId
                        .Value);
                message.CreatorDepartmentStation = null;
            }

            if (message.CreatorRoleId != null)
            {
                message.CreatorRoleId =
                    noneExistsRoleResolverService.ResolveIfNotExists(message.CreatorRoleId.Value);
                message.CreatorRole = null;
            }

            if (message.CreatorUserId != null)
            {
                message.CreatorUserId =
                    noneExistsUserResolverService.ResolveIfNotExists(message.CreatorUserId.Value);
                message.CreatorUser = null;
            }

            // Type and subtype ids are remapped the same way. Their navigations are left as
            // deserialized.
            if (message.MessageTypeId != null)
            {
                message.MessageTypeId =
                    noneExistsMessageTypeResolverService.ResolveIfNotExists(message.MessageTypeId.Value);
            }

            if (message.MessageSubTypeId != null)
            {
                message.MessageSubTypeId =
                    noneExistsMessageSubTypeResolverService.ResolveIfNotExists(message.MessageSubTypeId
                        .Value);
            }

            // The parent navigation is cleared. Each attachment loses its back-reference but stays
            // in the collection, so attachments are added together with the message.
            message.ParentMessage = null;
            if (message.Attachments != null)
            {
                foreach (var messageAttachment in message.Attachments)
                    messageAttachment.Message = null;
            }

            // The CRM task's message list and timeline event id are cleared before deciding below
            // whether the task itself is kept.
            if (message.CrmTask != null)
            {
                message.CrmTask.Messages = null;
                message.CrmTask.CrmTimelineEventId = null;
            }

            // An existing receiver is linked only by ReceiverId. A new one keeps its navigation so
            // it is inserted, after FixIdReference remaps its department station and role ids.
            if (messageReceiverRepository.Any(m => m.Id == message.ReceiverId))
                message.Receiver = null;
            else
                FixIdReference(message.Receiver);

            if (messageSenderRepository.Any(m => m.Id == message.SenderId))
                message.Sender = null; // Already exists in DB skipping.
            else
                FixIdReference(message.Sender);

            // A new CRM task is inserted with its department station remapped. An existing one is
            // referenced only by CrmTaskId.
            if (crmTaskRepository.Any(m => m.Id == message.CrmTaskId))
                message.CrmTask = null; // Already exists in DB skipping.
            else
                FixIdReference(message.CrmTask);

            messageRepository.Add(message);
        }

        /// <summary>
        /// Applies the resolver remapping to a receiver, sender or CRM task. It matches by runtime
        /// type, so null or any other object is left unchanged.
        /// </summary>
        private void FixIdReference(object o)
        {
            // Only the department station and role ids are remapped, and each navigation is
            // cleared once its id is replaced.
            if (o is MessageReceiver messageReceiver)
            {
                if (messageReceiver.DepartmentStationId.HasValue)
                {
                    messageReceiver.DepartmentStationId =
                        noneExistsDepartmentResolverService
                            .ResolveIfNotExists(messageReceiver.DepartmentStationId.Value);
                    messageReceiver.DepartmentStation = null;
                }

                if (messageReceiver.RoleId.HasValue)
                {
                    messageReceiver.RoleId =
                        noneExistsRoleResolverService.ResolveIfNotExists(messageReceiver.RoleId.Value);
                    messageReceiver.Role = null;
                }
            }

            if (o is MessageSender messageSender)
            {
                if (messageSender.DepartmentStationId.HasValue)
                {
                    messageSender.DepartmentStationId =
                        noneExistsDepartmentResolverService
                            .ResolveIfNotExists(messageSender.DepartmentStationId.Value);
                    messageSender.DepartmentStation = null;
                }

                if (messageSender.RoleId.HasValue)
                {
                    messageSender.RoleId =
                        noneExistsRoleResolverService.ResolveIfNotExists(messageSender.RoleId.Value);
                    messageSender.Role = null;
                }
            }

            // A CRM task has only its department station remapped here.
            if (o is CrmTask crmTask)
            {
                if (crmTask.DepartmentStationId.HasValue)
                {
                    crmTask.DepartmentStationId =
                        noneExistsDepartmentResolverService.ResolveIfNotExists(
                            crmTask.DepartmentStationId.Value);
                    crmTask.DepartmentStation = null;
                }
            }
        }

        /// <summary>
        /// Returns false for a null id without querying. Otherwise it asks the department station
        /// repository whether that id exists.
        /// </summary>
        private bool DepartmentStationExsits(Guid? taskDepartmentStationId)
        {
            return taskDepartmentStationId != null && departmentStationRepository.Any(m => m.Id ==
                taskDepartmentStationId.Value);
        }

        /// <summary>
        /// Returns false for a null id without querying. Otherwise it checks the role repository
        /// for that id.
        /// </summary>
        private bool RoleExsits(Guid? roleId)
        {
            return roleId != null && roleRepository.Any(m => m.Id == roleId.Value);
        }

        #endregion
    }
}
