/*
 * Publishes synchronization events for operations on mission messages, such as adding, viewing,
 * forwarding, deleting, flagging, CRM tasks, markers and attachments. Most public methods follow
 * the same path: read the current context from the context provider, wrap the payload together
 * with the context's information in a SynchronizationMessageContract, and pass it to
 * EmitEventIfNecessary. That helper emits only when the context holds both a mission id and a site
 * id. Every event is built by PrepareMessageMissionEvent as a mission event in the Mission_Message
 * category with a fresh id. The global-number and API-add publishers skip the context check and
 * take mission and site from their arguments, the DTO or the session. Adding a message first
 * rewrites the contract so uploaded files travel as byte arrays.
 */
using Common.Enums.EntityEnums;
using Contracts;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Messages;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Synchronization;
using DomainServices.Services.Settings;
using Emailing.Dto;
using Framework.DataAccess.DataContext.Repositories;
using MimeKit;
using MessageViewedContract = DomainServices.Contracts.Messages.MessageViewedContract;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.MapObjects.Messages;
using DomainServices.Contracts.Maps.MapNotes;
using Contracts.Messages;
using DomainServices.Contracts.Victims;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.MissionServices.Messages;

/// <summary>
/// Служба для публикации событий связанных с синхронизацией операций над сообщениями.
/// </summary>
internal class MessageSynchronizationSubservice : IMessageSynchronizationSubservice
{
    /// <summary>
    /// Receives every event built here. All publishers end in its EmitEvent call, either directly
    /// or through EmitEventIfNecessary.
    /// </summary>
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
    /// <summary>
    /// Queried anew on each publish call rather than once per instance, so each event carries the
    /// mission, site and information current at the moment of that call.
    /// </summary>
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    /// <summary>
    /// Read only by PublishAddMessageFromApiEvent, where the current session supplies the site id
    /// that the message context would otherwise provide.
    /// </summary>
    private readonly IUserSessionManager userSessionManager;
    /// <summary>
    /// Read only by GetEmailSettings, which takes the first stored record.
    /// </summary>
    private readonly IRepository<Email> emailRepository;
    private string emailAddress;

    /// <summary>
    /// The event types that PublishBasicUpdateFlagEvent accepts from its caller. They cover flag
    /// and priority mass edits on created and sent messages. Any other type passed to that method
    /// is rejected before any context is read.
    /// </summary>
    private static readonly SynchronizationEventType[] EventTypesForBasicUpdateFlagOperation =
    {
        SynchronizationEventType.MassEditFlagCreatedMessage,
        SynchronizationEventType.MassEditFlagSentMessage,
        SynchronizationEventType.MassEditPriorityCreatedMessage,
        SynchronizationEventType.MassEditPrioritySentMessage
    };

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="MessageSynchronizationSubservice"/> используя переданный провайдер контекстов синхронизации, службу генерации событий синхронизации, ипровайдер параметров аутентификации почтового сервера Бекэнда
    /// </summary>
    /// <param name="emailRepository">Репозиторий параметров подключения к SMTP серверу</param>
    /// <param name="synchronizationEventEmitterService">Служба генерации событий синхронизации</param>
    /// <param name="messageSynchronizationContextProvider">Провайдер контекстов синхронизации</param>
    /// <param name="userSessionManager">Менеджер текущей пользовательской сессии</param>
    public MessageSynchronizationSubservice(
        IRepository<Email> emailRepository, 
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IUserSessionManager userSessionManager)
    {
        this.emailRepository = emailRepository;
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.userSessionManager = userSessionManager;
    }

    /// <summary>
    /// Возвращает адрес почты
    /// </summary>
    private async Task<string> GetEmailSettings()
    {
        // With no stored record, an empty string is returned instead of null, so callers always
        // receive a non-null address.
        var email = await emailRepository.GetFirstOrDefaultAsync();
        return email is null ? string.Empty : email.EmailAddress;
    }

    /// <summary>
    /// Возвращает настройки подключения к почтовому серверу в формате почтовой рассылки
    /// </summary>
    /// <param name="email">Доменная сущность с настройками подключения к почтовому серверу</param>
    private EmailOutboxSettings GetEmailOutboxSettings(Email email)
    {
        // Maps the entity's SMTP-prefixed fields onto the outbox names. The email argument must
        // not be null, because its properties are read without a check.
        var result = new EmailOutboxSettings
        {
            EmailAddress = email.EmailAddress,
            SenderIdentification = email.SenderIdentification
        };
        result.Server = email.SMTPServer;
        result.User = email.SMTPUser;
        result.SecureSocketOption = email.SMTPSecureSocketOption;
        return result;
    }

    /// <inheritdoc/>
    public async Task PublishAssignGlobalNumberEvent(List<AssignMessageNumberRequestDto> dtos, Guid missionId, Guid siteId)
    {
        // Each request DTO becomes one item pairing a message id with its global number. An empty
        // list still produces a contract with no items, and that contract is emitted.
        var items = dtos.Select(x => new SynchronizationAssignMessageGlobalNumberContract(x.MessageId, x.GlobalNumber)).ToList();
        var contract = new SynchronizationAssignMessagesGlobalNumberContract(items, siteId);
        // Emitted unconditionally with the mission and site from the arguments, since this path
        // does not consult the synchronization context.
        await synchronizationEventEmitterService.EmitEvent(PrepareMessageMissionEvent(SynchronizationEventType.Mission_Message_AssignGlobalNumber, missionId, contract, siteId));
    }

    /// <inheritdoc/>
    public async Task PublishAddMessageEvent(AddMessageContract addMessageContract, DateTime? simulationMessageDeploymentDate = null)
    {
        // Runs before the contract is wrapped, so the emitted payload holds attachment bytes and
        // the adjusted deployment date rather than the form-file objects.
        addMessageContract = await PrepareAddMessageContract(addMessageContract, simulationMessageDeploymentDate);
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<AddMessageContract>(addMessageContract, context.GetInformation());
        // Goes through the mission and site check, so with no mission or site in the context the
        // prepared contract is discarded without an event.
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_Add, context, contract);
    }

    /// <inheritdoc/>
    public async Task PublishAddMessageFromApiEvent(AddApiMessageContract apiContract, DateTime? simulationMessageDeploymentDate = null)
    {
        // A message without a mission has no mission event to publish.
        if (!apiContract.MessageDto.MissionId.HasValue)
        {
            // The task completes normally here, without reading the context or the session.
            return;
        }

        var context = messageSynchronizationContextProvider.GetContext();
        // Unlike the other publishers, this one bypasses the mission and site check. It takes the
        // mission from the message DTO and the site from the current user session, and throws if
        // the site is null.
        var userSessionContract = userSessionManager.GetCurrentUserSession().Result;
        // The context is still used for its information even though its mission and site ids are
        // ignored on this path.
        var contract = new SynchronizationMessageContract<AddApiMessageContract>(apiContract, context.GetInformation());
        await synchronizationEventEmitterService.EmitEvent(PrepareMessageMissionEvent(SynchronizationEventType.Mission_Message_Api_Add, apiContract.MessageDto.MissionId.Value, contract, userSessionContract.SiteId!.Value));
    }

    /// <inheritdoc />
    public async Task PublishMessageViewedEvent(MessageViewedContract messageViewedContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<MessageViewedContract>(messageViewedContract, context.GetInformation());
        // Like the other context-based publishers, this does nothing when the context lacks a
        // mission or site id, and it raises no error in that case.
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_Viewed, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishMarkAsNotedEvent(MessageMarkAsNotedContract messageMarkAsNotedContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<MessageMarkAsNotedContract>(messageMarkAsNotedContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_MarkAsNoted, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishChangeProcessingStatusEvent(MessageStatusProcessingContract messageStatusProcessingContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();

        var contract = new SynchronizationMessageContract<MessageStatusProcessingContract>(messageStatusProcessingContract, context.GetInformation());
        // The payload type and the event type are paired by hand in each publisher, so adding a
        // new operation means choosing both the contract type and the matching
        // SynchronizationEventType here.
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_ChangeProcessingStatus, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishForwardMessageEvent(ForwardMessageContract forwardMessageContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();

        var contract = new SynchronizationMessageContract<ForwardMessageContract>(forwardMessageContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_Forward, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishDeleteMessageEvent(MessageDeleteContract messageDeleteContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<MessageDeleteContract>(messageDeleteContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_Delete, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishUpdateMessageLocationEvent(MessageLocationUpdateContract messageLocationUpdateContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<MessageLocationUpdateContract>(messageLocationUpdateContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_UpdateLocation, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishBasicUpdateFlagEvent(MessageFlagUpdateContract messageFlagUpdateContract, SynchronizationEventType synchronizationEventType)
    {
        // Uses LINQ Contains on the static array. For example, passing Mission_Message_Delete
        // throws InvalidOperationException, while MassEditPrioritySentMessage passes.
        if (!EventTypesForBasicUpdateFlagOperation.Contains(synchronizationEventType))
        {
            throw new InvalidOperationException("Invalid SynchronizationEventType.");
        }

        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<MessageFlagUpdateContract>(messageFlagUpdateContract, context.GetInformation());
        // The caller-supplied type is emitted as given, unlike the other publishers, which fix
        // their own event type.
        await EmitEventIfNecessary(synchronizationEventType, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishUpdateFavouriteMessageFlagEvent(MessageFlagUpdateContract messageFlagUpdateContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<MessageFlagUpdateContract>(messageFlagUpdateContract, context.GetInformation());
        // Shares its payload type with PublishBasicUpdateFlagEvent but always emits its own fixed
        // event type, so it needs no guard.
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_UpdateFavouriteMessageFlag, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSendPlannedMessageEvent(SendPlannedMessageContract sendPlannedMessageContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SendPlannedMessageContract>(sendPlannedMessageContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SendPlanned, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishDeletePlannedMessageEvent(DeletePlannedMessageContract deletePlannedMessageContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<DeletePlannedMessageContract>(deletePlannedMessageContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_DeletePlanned, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishAddCrmTaskEvent(AddCrmTaskContract addCrmTaskContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<AddCrmTaskContract>(addCrmTaskContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_AddCrmTask, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishUpdateCrmTaskEvent(EditCrmTaskContract editCrmTaskContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<EditCrmTaskContract>(editCrmTaskContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_UpdateCrmTask, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSetCrmTaskOrderEvent(SetCrmTaskOrderContract setCrmTaskOrderContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SetCrmTaskOrderContract>(setCrmTaskOrderContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SetCrmTaskOrder, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSendStructureChangeMessageEvent(SendStructureChangeMessageContract sendStructureChangeMessageContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SendStructureChangeMessageContract>(sendStructureChangeMessageContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SendStructureChangeMessage, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSendDispatchNoteEvent(SendDispatchNoteContract sendDispatchNoteContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SendDispatchNoteContract>(sendDispatchNoteContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SendDispatchNote, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishUpdateMessageMarkerEvent(UpdateMessageMarkerContract updateMessageMarkerContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<UpdateMessageMarkerContract>(updateMessageMarkerContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_UpdateMessageMarker, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishDeleteMessageMarkerEvent(DeleteMessageMarkerContract deleteMessageMarkerContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<DeleteMessageMarkerContract>(deleteMessageMarkerContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_DeleteMessageMarker, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSendVictimsReportEvent(SendVictimsReportContract sendVictimsReportContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SendVictimsReportContract>(sendVictimsReportContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SendVictimReport, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSendMapNoteEvent(SendMapNoteContract sendMapNoteContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SendMapNoteContract>(sendMapNoteContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SendMapNote, context, contract);
    }

    /// <summary>
    /// Builds the concrete event for all publishers. Each call generates a new Guid, so publishing
    /// the same contract twice yields two distinct events.
    /// </summary>
    private BaseSynchronizationEvent PrepareMessageMissionEvent( 
        SynchronizationEventType eventType, 
        Guid missionId, 
        object contract, 
        Guid siteId)
    {
        // The category is fixed to Mission_Message for every event built here, whatever the event
        // type.
        return new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission_Message, missionId, contract, Guid.NewGuid(), siteId);
    }

    /// <summary>
    /// Emits only when both ids are present. For example, a context with a MissionId but a null
    /// SiteId results in no event and no exception, and the returned task simply completes.
    /// </summary>
    private async Task EmitEventIfNecessary(SynchronizationEventType synchronizationEventType, MessageSynchronizationContext context, object contract)
    {
        if (context.MissionId.HasValue && context.SiteId.HasValue)
        {
            // The nullable ids are unwrapped here only after the check above, so .Value cannot
            // throw at this point.
            await synchronizationEventEmitterService.EmitEvent(PrepareMessageMissionEvent(synchronizationEventType, context.MissionId.Value, contract, context.SiteId.Value));
        }
    }

    /// <inheritdoc />
    public async Task PublishAddMessageAttachmentEvent(AddMessageAttachmentContract addMessageAttachmentContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<AddMessageAttachmentContract>(addMessageAttachmentContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_AddAttachment, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishEmailMessageSentEvent(Guid messageId)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        // The payload is the bare message id, wrapped like the other contracts together with the
        // context information.
        var contract = new SynchronizationMessageContract<Guid>(messageId, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_UpdateMessageStatusAsSent, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSendTelemetryMessageEvent(SendTelemetryMessageContract sendTelemetryMessageContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SendTelemetryMessageContract>(sendTelemetryMessageContract, context.GetInformation());
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SendTelemetryMessage, context, contract);
    }

    /// <inheritdoc />
    public async Task PublishSendVideoDokumentationEvent(SendVideoDokumentationMessageContract sendContract)
    {
        var context = messageSynchronizationContextProvider.GetContext();
        var contract = new SynchronizationMessageContract<SendVideoDokumentationMessageContract>(sendContract, context.GetInformation());
        // Follows the same context-based path as the other send publishers, with the video
        // documentation contract as its payload.
        await EmitEventIfNecessary(SynchronizationEventType.Mission_Message_SendVideoDokumentation, context, contract);
    }

    /// <summary>
    /// Mutates the passed contract in place and returns the same instance, so the caller's object
    /// is changed as well.
    /// </summary>
    private async Task<AddMessageContract> PrepareAddMessageContract(AddMessageContract addMessageContract, DateTime? simulationMessageDeploymentDate = null) 
    {
        // When UploadedAttachments is null, UploadedAttachmentsForSynchronization is left as it
        // was. An empty collection yields a new empty list and still clears the uploads below.
        if (addMessageContract.UploadedAttachments is not null)
        {
            addMessageContract.UploadedAttachmentsForSynchronization = new();

            foreach (var uploadedAttachment in addMessageContract.UploadedAttachments)
            {
                // Buffers the whole file in memory, so each attachment's full size ends up as a
                // byte array inside the event payload; for example, a 5 MB upload adds 5 MB.
                var memoryStream = new MemoryStream();
                await uploadedAttachment.CopyToAsync(memoryStream);

                // Keeps name, content type and bytes, so the receiving side can rebuild the file
                // without access to the original upload.
                var formFileSynchronizationData = new FormFileSynchronizationContract
                {
                    FileName = uploadedAttachment.FileName,
                    ContentType = uploadedAttachment.ContentType,
                    Data = memoryStream.ToArray()
                };
                addMessageContract.UploadedAttachmentsForSynchronization.Add(formFileSynchronizationData);
            }

            // Cleared after copying so the contract carries only the serializable byte copies. Any
            // later use of this contract by the caller sees null uploads.
            addMessageContract.UploadedAttachments = null;
        }

        // Both values are required. The date is overwritten only when the contract has a
        // deployment and a date was supplied; otherwise the deployment's existing date stays.
        if (addMessageContract.SimulationMessageDeployment !=  null && simulationMessageDeploymentDate != null)
        {
            addMessageContract.SimulationMessageDeployment.Date = simulationMessageDeploymentDate.Value;
        }

        return addMessageContract;
    }
}
