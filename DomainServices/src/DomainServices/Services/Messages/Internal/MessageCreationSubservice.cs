/*
 * Builds a message with the creator registered for its category, then announces it through MediatR
 * notifications chosen by the message's transport way. CreateMessage selects the creator, awaits
 * creation, dispatches, and only then returns the new id, so any exception raised while publishing
 * reaches the caller instead of the id. TetraSds messages produce one notification per monitoring
 * id of the receiver's resource devices. Commsvr and Dorbevex messages produce a single
 * notification enriched with the message type and the mission's external id. Other transport ways
 * publish nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Notifications.Grpc;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;

namespace DomainServices.Services.Messages.Internal
{
    internal class MessageCreationSubservice : IMessageCreationSubservice
    {
        /// <summary>
        /// Creators are told apart only by their MessageCategory, so the order of this sequence
        /// decides which of several duplicates is used.
        /// </summary>
        private readonly IEnumerable<IMessageCreator> messageCreators;
        private readonly IMediator mediator;
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRepository<Mission> missionRepository;
        private readonly IRepository<MessageType> messageTypeRepository;

        public MessageCreationSubservice(IEnumerable<IMessageCreator> messageCreators, IMediator mediator, IRepository<MissionResource> missionResourceRepository, IRepository<Mission> missionRepository, IRepository<MessageType> messageTypeRepository)
        {
            this.messageCreators = messageCreators;
            this.mediator = mediator;
            this.missionResourceRepository = missionResourceRepository;
            this.missionRepository = missionRepository;
            this.messageTypeRepository = messageTypeRepository;
        }

        public async Task<Guid> CreateMessage(MessageCategoryEnum messageCategory, MessageDto messageDto)
        {
            ArgumentNullException.ThrowIfNull(messageDto, nameof(messageDto));

            // An exact category match wins; otherwise the creator for Message is used, and only when
            // neither is registered does creation fail. With duplicate registrations the first in
            // enumeration order is taken.
            var messageCreator = messageCreators.FirstOrDefault(c => c.MessageCategory == messageCategory) ??
                                 messageCreators.FirstOrDefault(c => c.MessageCategory == MessageCategoryEnum.Message) ?? throw new NotSupportedException("Selected message category is not currently supported.");

            var message = await messageCreator.CreateMessage(messageDto);
            // Dispatch runs after creation so the notifications carry the created message's id and
            // data.
            await SendMessageByGrpc(message);

            return message.Id;
        }

        private async Task SendMessageByGrpc(Message message)
        {
            // The branches test TransportWay exactly; a message with no matching way is created
            // but never announced.
            if (message.TransportWay == MessageTransportWayEnum.TetraSds)
            {
                await SendMessageToTetra(message);
            }
            else if (message.TransportWay == MessageTransportWayEnum.Commsvr || message.TransportWay == MessageTransportWayEnum.Dorbevex)
            {
                await SendMessageToGenericGRPC(message);
            }
        }

        private async Task SendMessageToGenericGRPC(Message message)
        {
            // Non-Message messages without a message type are never forwarded; Message messages go out
            // even without a type, with an empty type name and SendToEls false.
            if (message.Category != MessageCategoryEnum.Message && !message.MessageTypeId.HasValue)
            {
                return;
            }

            // When MessageTypeId is null the predicate compares ids against null and matches
            // nothing, so the type name goes out empty.
            var messageType = await messageTypeRepository.GetSingleOrDefaultAsync(mt => mt.Id == message.MessageTypeId);

            // The mission's own ExternalId is preferred. If it is null, the ExternalId from the
            // first take-over history flagged IsMainElsMission is used. The result is null when no
            // mission matches or neither value exists, and it is then sent as an empty string.
            var missionExternalId = missionRepository.GetAll()
                .Where(o => o.Id == message.MissionId)
                .Select(m => m.ExternalId != null ? m.ExternalId :
                    m.ElsMissionTakeOverHistories
                        .Where(o => o.IsMainElsMission).Select(o => o.Mission.ExternalId)
                        .FirstOrDefault())
                .SingleOrDefault();

            await mediator.Publish(new AddMessageNotification
            {
                Id = message.Id,
                Text = message.Text,
                Sender = message.Sender?.Text ?? string.Empty,
                Receiver = message.Receiver?.Text ?? string.Empty,
                Priority = message.Priority,
                Direction = message.Direction,
                Accuracy = message.Accuracy,
                MessageStatus = message.Status,
                MessageTypeId = messageType?.Id,
                MessageTypeName = messageType?.Name ?? string.Empty,
                ParentMessageId = message.ParentMessageId,
                MessageGroupKey = message.MessageGroupKey,
                DateCreated = message.DateCreated,
                SenderDorbevexId = message.Sender?.Role?.DorbevexId,
                ReceiverDorbevexId = message.Receiver?.Role?.DorbevexId,
                MissionId = message.MissionId ?? default,
                MissionExternalId = missionExternalId ?? string.Empty,
                SendToEls = messageType != null && messageType.SendToEls,
                MessageCategory = message.Category
            });
        }

        private async Task SendMessageToTetra(Message message)
        {
            // Tetra delivery needs a receiver bound to a mission resource; without one nothing is
            // published.
            if (message.Receiver == null || !message.Receiver.MissionResourceId.HasValue)
            {
                return;
            }

            // Devices come from SingleMissionResourceDevices or ResourceDevices, depending on
            // IsSingleMissionResource. Single throws when the mission resource id matches no row.
            // ToList materializes the ids before any publishing starts.
            var monitoringIds = missionResourceRepository
                .GetMany(o => o.Id == message.Receiver.MissionResourceId.Value)
                .Select(o => o.Resource.IsSingleMissionResource ? o.Resource.SingleMissionResourceDevices.Select(d => d.MonitoringId) :
            o.Resource.ResourceDevices.Select(d => d.MonitoringId))
            .Single()
            .ToList();

            // Each device gets its own notification, in sequence; a resource with two devices
            // yields two publishes with the same message id, and one with no devices yields none.
            foreach (var monitoringId in monitoringIds)
            {
                await mediator.Publish(new AddMessageTetraNotification
                {
                    Id = message.Id,
                    Text = message.Text,
                    MissionResourceId = message.Receiver.MissionResourceId.Value,
                    MonitoringId = monitoringId,
                });
            }
        }
    }
}
