/*
 * Combined receiver-and-sender grouping under one resource mission status, listing its resources
 * and organogram areas; neither list is initialized, so either can be null.
 */
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.ReceiversAndSenders
{
    public class MessageMissionStatusReceiverAndSenderContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ResourceMissionStatusEnum Type { get; set; }

        public List<MessageResourceReceiverAndSenderContract> Resources { get; set; }
        public List<MessageOrganogramAreaReceiverAndSenderContract> OrganogramAreas { get; set; }
    }
}
