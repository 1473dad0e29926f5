/*
 * Moves the sender and receiver area links of messages from one organogram area to another. Both
 * areas are loaded by id. The messages that touch the source area on either side are fetched with
 * Sender and Receiver included, so their area ids can be edited. Each matching side is repointed,
 * and the whole list is saved in a single UpdateRangeAsync call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DomainModel.Entitites.Messages;
using DomainModel.Entitites;
using DomainServices.Interfaces.Messages.Internal;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainServices.Interfaces.OrganogramAreas;

namespace DomainServices.Services.Messages.Internal;

public class MessageReassignSubservice : IMessageReassignSubservice
{
    private readonly IRepository<OrganogramArea> organogramAreasRepository;
    private readonly IRepository<Message> messagesRepository;

    public MessageReassignSubservice(
        IRepository<OrganogramArea> organogramAreasRepository, IRepository<Message> messagesRepository) {
        this.organogramAreasRepository = organogramAreasRepository;
        this.messagesRepository = messagesRepository;
    }

    public async Task ReassignMessageBetweenOrganogramAreas(Guid organogramAreaSourceId, Guid organogramAreaDestinationId) {
        var sourceEntity = await organogramAreasRepository.GetSingleByIdAsync(organogramAreaSourceId);
        var destinationEntity = await organogramAreasRepository.GetSingleByIdAsync(organogramAreaDestinationId);

        // The Include calls load the related Sender and Receiver objects, so the loop below edits
        // loaded objects rather than unloaded navigations.
        var messagesWithSourceOrganogram = await messagesRepository
            .GetMany(a => a.Receiver.OrganogramAreaId == sourceEntity.Id || a.Sender.OrganogramAreaId == sourceEntity.Id)
            .Include(a => a.Receiver)
            .Include(a => a.Sender)
            .ToListAsync();

        foreach (var message in messagesWithSourceOrganogram) {
            // Each side is checked separately. A message whose sender and receiver are both in the
            // source area has both moved, while a side in another area is left alone.
            if (message.Sender?.OrganogramAreaId == sourceEntity.Id) {
                message.Sender.OrganogramAreaId = destinationEntity.Id;
            }
            if (message.Receiver?.OrganogramAreaId == sourceEntity.Id) {
                message.Receiver.OrganogramAreaId = destinationEntity.Id;
            }
        }

        await messagesRepository.UpdateRangeAsync(messagesWithSourceOrganogram);
    }
}
