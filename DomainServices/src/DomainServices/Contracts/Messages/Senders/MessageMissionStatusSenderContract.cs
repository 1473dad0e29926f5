/*
 * Sender-side grouping under one resource mission status, matching the receiver version, with Type
 * holding the status rather than a sender kind.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.Senders
{
    public class MessageMissionStatusSenderContract : IMessageSender
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ResourceMissionStatusEnum Type { get; set; }

        public List<MessageResourceSenderContract> Resources { get; set; }
        public List<MessageOrganogramAreaSenderContract> OrganogramAreas { get; set; }
    }
}
