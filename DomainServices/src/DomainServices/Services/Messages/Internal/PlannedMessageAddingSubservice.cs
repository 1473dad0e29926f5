/*
 * Turns an add-planned-message request into a stored PlannedMessage entity and then announces the
 * change. The request's senders, receivers and attachments are converted to entities, and map
 * position and templates are applied. The entity is saved and committed within one transaction
 * scope. Only after the commit are the synchronization context and the message operation context
 * told about it. A request that carries an existing planned message id is recorded as an update
 * rather than an add.
 */
namespace DomainServices.Services.Messages.Internal;

using Dto.Messages;

using Interfaces.Messages.Internal;
using Interfaces.Synchronization.Messages;

using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites.Messages;

using global::Common.Enums.EntityEnums;

using DomainModel.ChangeEvents;

using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using System;
using System.Linq;
using System.Threading.Tasks;


internal class PlannedMessageAddingSubservice : IPlannedMessageAddingSubservice
{
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IRepository<PlannedMessage> plannedMessageRepository;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;




    public PlannedMessageAddingSubservice(IMessageOperationContext messageOperationContext, 
                                          IRepository<PlannedMessage> plannedMessageRepository, 
                                          IDataContextProvider<DataEntitiesContext> dataContextProvider, 
                                          IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
    {
        this.messageOperationContext = messageOperationContext;
        this.plannedMessageRepository = plannedMessageRepository;
        this.dataContextProvider = dataContextProvider;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
    }

    public async Task<Guid> AddPlannedMessage(AddPlannedMessageDto plannedMessageDto) 
    {
        if (plannedMessageDto == null)
            throw new ArgumentNullException(nameof(plannedMessageDto));

        // The synchronization context is fetched, and created when absent, before the transaction
        // starts; the same instance later applies templates and receives the creation or
        // modification record.
        var synchronizationContext = messageSynchronizationContextProvider.GetContext(createIfNecessary: true);
        using var transactionScope = this.dataContextProvider.CreateTransactionScope();
        var attachments = plannedMessageDto.Attachments.Select(a => a.ToEntity<PlannedMessageAttachment>()).ToList();
        var originalSender = plannedMessageDto.OriginalSender.ToEntity<PlannedMessageSender>();

        // If the DTO's current sender differs from the original by the DTO type's != operator and
        // is not null, it gets its own entity; otherwise CurrentSender and OriginalSender point to
        // the same entity object.
        PlannedMessageSender? currentSender = (plannedMessageDto.OriginalSender != plannedMessageDto.CurrentSender) && plannedMessageDto.CurrentSender != null ?
                                              plannedMessageDto.CurrentSender.ToEntity<PlannedMessageSender>() : originalSender;



        // Only Receivers entries with IsCC false and CCReceivers entries with IsCC true are kept,
        // so an entry in the wrong list is dropped; the CC receivers are then appended after the
        // direct ones.
        var receivers = plannedMessageDto.Receivers.Where(a => !a.IsCC).Select(a => a.ToEntity<PlannedMessageReceiver>()).ToList();
        var ccReceivers = plannedMessageDto.CCReceivers.Where(a => a.IsCC).Select(a => a.ToEntity<PlannedMessageReceiver>()).ToList();

        receivers.AddRange(ccReceivers);


        var plannedMessage = new PlannedMessage()
        {
            Accuracy = plannedMessageDto.Accuracy,
            Attachments = attachments,
            OriginalSender = originalSender,
            CurrentSender = currentSender,
            DatePlanned = plannedMessageDto.PlannedAt,
            DateReminder = plannedMessageDto.AlarmAt,
            Status = plannedMessageDto.Status,
            Direction = plannedMessageDto.Direction,
            MessageSubTypeId = plannedMessageDto.MessageSubTypeId,
            MessageTypeId = plannedMessageDto.MessageTypeId,
            MissionId = plannedMessageDto.MissionId,
            Priority = plannedMessageDto.Priority,
            Receivers = receivers,
            Text = plannedMessageDto.Text,
            TransportWay = plannedMessageDto.TransportWay
        };

        // A supplied PlannedMessageId marks the add as the result of editing an existing message,
        // and the new entity takes over that id.
        var isAddCausedByEditOfExistingMessage = plannedMessageDto.PlannedMessageId.HasValue;
        if (isAddCausedByEditOfExistingMessage)
            plannedMessage.Id = plannedMessageDto.PlannedMessageId!.Value;

        var geoLocation = new GeoLocation(plannedMessageDto.MapLongitude, plannedMessageDto.MapLatitude, plannedMessageDto.MapAddress);

        plannedMessage.SetMapPosition(geoLocation);


        // The result is reassigned because the template step returns a message instance, and every
        // later step uses that returned instance.
        plannedMessage = synchronizationContext.ApplyPlannedMessageTemplatesIfNecessary(plannedMessage);

        var messageId = await this.plannedMessageRepository.AddAsync(plannedMessage);
        // If AddAsync or the commit throws, the method exits before any synchronization record or
        // change event is produced.
        await transactionScope.CommitAsync();

        if (isAddCausedByEditOfExistingMessage)
            synchronizationContext.AddPlannedMessageModificationInformation(plannedMessage);
        else
            synchronizationContext.AddPlannedMessageCreationInformation(plannedMessage);


        // With PlannedMessageId set, the action is Update, otherwise Add; the event carries the id
        // returned by the repository.
        var actionType = isAddCausedByEditOfExistingMessage ? ActionTypeEnum.Update : ActionTypeEnum.Add;
        var changeEventArgs = new MissionMessageChangeInfoEvent(messageId, plannedMessage, actionType, null);

        this.messageOperationContext.Add(changeEventArgs);
        return messageId;
    }
}
