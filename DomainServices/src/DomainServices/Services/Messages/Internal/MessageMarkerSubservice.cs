/*
 * Supplies the message-specific parts of map marker handling on top of a generic marker base
 * class. It provides entity loading with related navigations, filling of history rows,
 * synchronization hooks and notifications. It also lists a mission's current markers and deletes a
 * marker. Deleting is an update with the position cleared, sent through the base update path. The
 * synchronization context applies templates to messages and history rows, and records modification
 * and creation information for them.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Notifications;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

internal class MessageMarkerSubservice : BaseMarkerSubservice<Message, MessageMarkerHistory, UpdateMessageMarkerDto>, IMessageMarkerSubservice
{
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

    public MessageMarkerSubservice(IRepository<MessageMarkerHistory> messageMarkerRepository,
        IRepository<Message> messageRepository,
        IMediator mediator,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IEntityHistoryService entityHistoryService)
        : base(messageMarkerRepository, messageRepository, mediator, entityHistoryService)
    {
        this.messageRepository = messageRepository;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
    }

    public async Task<IEnumerable<MessageMarkerDto>> GetCurrentMarkersAsync(Guid missionId)
    {
        // The include paths load sender, receiver and type navigations, so the Text and Name reads
        // below are filled; the query keeps the given mission's map-visible messages and drops
        // information notes.
        var query = messageRepository.GetMany(m => true, "MessageType", "MessageSubType", "Sender", "Receiver", "Sender.MissionResource", "Sender.Role", "Sender.OrganogramArea", "Receiver.MissionResource", "Receiver.Role", "Receiver.OrganogramArea")
            .Where(m => m.MissionId == missionId) // Filter by missionId
            .Where(m => m.IsVisibleOnMap)
            .Where(m => m.Category != MessageCategoryEnum.InformationNote); //informational notes should not be displayed on map

        var messages = await query.ToListAsync();

        // The projection runs in memory after ToListAsync; it relies on map-visible messages
        // having both coordinates set, because a null latitude or longitude throws here.
        var result = messages.Select(m => new MessageMarkerDto
        {
            MessageId = m.Id,
            MapAddress = m.MapAddress,
            MapLatitude = m.MapLatitude!.Value,
            MapLongitude = m.MapLongitude!.Value,
            MarkerRotationAngle = m.MarkerRotationAngle,
            SenderName = m.Sender?.Text,
            ReceiverNames = new[] { m.Receiver?.Text },
            DateSent = m.DateSent,
            MessageNumber = m.GlobalNumber ?? m.LocalNumber,
            Message = m.Text,
            MessageTypeName = m.MessageType?.Name,
            MessageSubTypeName = m.MessageSubType?.Name,
            MessageCategory = m.Category,
            Links = m.MapLinks
        });

        // The result is materialized so callers get a list rather than a deferred projection.
        return result.ToList();
    }

    public async Task DeleteMarkerAsync(Guid messageId)
    {
        // The message is loaded through the overridden loader so the same navigations are included
        // as in the listing.
        var message = await GetEntityByIdAsync(messageId);

        // Clears address, both coordinates and rotation, then uses the normal update path instead
        // of a separate delete.
        var updateMessageDto = new UpdateMessageMarkerDto
        {
            Id = message.Id,
            MapAddress = null,
            MapLatitude = null,
            MapLongitude = null,
            MarkerRotationAngle = 0
        };

        await UpdateMarkerAsync(updateMessageDto);
    }

    protected override async Task<Message> GetEntityByIdAsync(Guid id)
    {
        var message = await messageRepository.GetSingleByIdAsync(id, "MessageType", "MessageSubType", "Sender", "Receiver", "Sender.MissionResource", "Sender.Role", "Sender.OrganogramArea", "Receiver.MissionResource", "Receiver.Role", "Receiver.OrganogramArea");
        return message;
    }

    protected override void SetHistoryEntityProperties(Message message, MessageMarkerHistory historyEntity)
    {
        // The position is built from the message's current coordinates and address, which after a
        // delete are all null.
        historyEntity.SetMapPosition(new GeoLocation(message.MapLongitude, message.MapLatitude, message.MapAddress));
        historyEntity.MarkerRotationAngle = message.MarkerRotationAngle;
        historyEntity.MessageId = message.Id;
        historyEntity.SenderName = message.Sender?.Text;
        historyEntity.ReceiverNames = message.Receiver?.Text;
        historyEntity.DateSent = message.DateSent;
        // Uses the same global-then-local number rule as the listing and the update notification.
        historyEntity.MessageNumber = message.GlobalNumber ?? message.LocalNumber;
        historyEntity.MessageTypeName = message.MessageType?.Name;
        historyEntity.MapLinks = message.MapLinks;
        messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(historyEntity);
    }

    protected override SetMarkerCustomPropertiesResultContract SetCustomProperties(UpdateMessageMarkerDto dto, Message message)
    {
        // No marker-specific fields are copied from the DTO; the message is only passed through
        // the template step and an empty result is returned.
        _ = messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(message);
        return new SetMarkerCustomPropertiesResultContract();
    }

    protected override void OnEntityUpdated(Message message)
    {
        // Records the message's modification with its site and mission so the synchronization
        // context can propagate the change.
        messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);
    }

    protected override void OnHistoryEntityAdded(Message message, MessageMarkerHistory messageMarkerHistory)
    {
        // Records creation of the marker history row, using the parent message's site and mission
        // because the history row carries no mission of its own here.
        messageSynchronizationContextProvider.GetContext(true).AddCreationInformation(messageMarkerHistory.Id, messageMarkerHistory.DateCreated, typeof(MessageMarkerHistory), message.SiteId, message.MissionId);
    }

    protected override INotification CreateMarkerDeletedNotification(Message entity)
    {
        // The deletion notice carries only identifiers, since the position is already gone.
        return new MessageMarkerDeleted
        {
            MessageId = entity.Id,
            MissionId = entity.MissionId,
            SiteId = entity.SiteId
        };
    }

    /// <summary>
    /// Dereferences coordinates without checks, so it must only be used for messages that have a
    /// position; a message not sent yet goes out without a send date.
    /// </summary>
    protected override Task<INotification> CreateMarkerUpdatedNotification(Message entity)
    {
        var notification = new MessageMarkerUpdated
        {
            MessageId = entity.Id,
            MissionId = entity.MissionId,
            MapAddress = entity.MapAddress,
            MapLatitude = entity.MapLatitude!.Value,
            MapLongitude = entity.MapLongitude!.Value,
            MarkerRotationAngle = entity.MarkerRotationAngle,
            SenderName = entity.Sender?.Text ?? string.Empty,
            Links = entity.MapLinks,
            ReceiverNames = !string.IsNullOrEmpty(entity.Receiver?.Text) ? new[] { entity.Receiver!.Text }.AsEnumerable() : Enumerable.Empty<string>(),
            DateSent = entity.DateSent,
            MessageNumber = entity.GlobalNumber ?? entity.LocalNumber,
            MessageTypeName = entity?.MessageType?.Name ?? "",
            MessageSubTypeName = entity?.MessageSubType?.Name ?? "",
            MessageCategory = entity!.Category,
            SiteId = entity.SiteId,
            Message = entity.Text
        };

        // The notification is built synchronously and wrapped in a completed task to satisfy the
        // asynchronous override.
        return Task.FromResult((INotification)notification);
    }
}
