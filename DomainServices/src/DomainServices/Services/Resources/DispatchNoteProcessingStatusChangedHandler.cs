/*
 * Reacts to a message's processing status change by forwarding the new status to the resource
 * status service, but only for dispatch notes. The handler looks up the message by id and category
 * and takes the mission resource of its receiver. It then passes that resource's id, its mission
 * id and the new status on. Notifications of any other category are ignored.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Notifications.Messages;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Resources;

public class DispatchNoteProcessingStatusChangedHandler : INotificationHandler<MessageProcessingStatusChanged>
{
    private readonly IRepository<Message> messageRepository;
    private readonly IResourceStatusService resourceStatusService;

    public DispatchNoteProcessingStatusChangedHandler(IRepository<Message> messageRepository,
        IResourceStatusService resourceStatusService)
    {
        this.messageRepository = messageRepository;
        this.resourceStatusService = resourceStatusService;
    }

    public async Task Handle(MessageProcessingStatusChanged notification, CancellationToken cancellationToken)
    {
        if (notification.MessageCategory == MessageCategoryEnum.DispatchNote)
        {
            // SingleAsync throws unless exactly one message matches both the id and the
            // dispatch-note category, so a missing message surfaces as an exception rather than a
            // skipped update.
            var missionResource = (await messageRepository.GetAll()
                .Include(m => m.Receiver)
                .ThenInclude(r => r.MissionResource)
                .Where(m => m.Category == notification.MessageCategory)
                .Where(m => m.Id == notification.MessageId)
                .Select(m => m.Receiver)
                .SingleAsync()).MissionResource;

            await resourceStatusService.ChangeDispatchNoteProcessingStatus(
                new ChangeDispatchNoteProcessingStatusContract
                    { MissionResourceId = missionResource.Id, MissionId = missionResource.MissionId, ProcessingStatus = notification.NewStatus });
        }
    }
}
