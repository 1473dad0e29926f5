/*
 * Groups receivers under one resource mission status, listing the resources and organogram areas
 * for that status. It implements IMessageReceiver directly instead of deriving from
 * MessageReceiverContract.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageMissionStatusReceiverContract : IMessageReceiver
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Type holds the mission status, not a receiver kind. Neither list below has an
        /// initializer, so either can be null.
        /// </summary>
        public ResourceMissionStatusEnum Type { get; set; }

        public List<MessageResourceReceiverContract> Resources { get; set; }
        public List<MessageOrganogramAreaReceiverContract> OrganogramAreas { get; set; }

        private MessageReceiverAvailabilityEnum? _availability;
        public MessageReceiverAvailabilityEnum? Availability { get => _availability; set => _availability = value; }
    }
}
