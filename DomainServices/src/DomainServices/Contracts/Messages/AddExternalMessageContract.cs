/*
 * Carries what is needed to add a message from outside: its text, the sender and receiver, CC
 * receivers, priority, attachments, metadata and an optional department receiver.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages
{
    public class AddExternalMessageContract
    {
        public string Text { get; set; }
        public string Sender { get; set; }
        public string Receiver { get; set; }
        /// <summary>
        /// Starts as an empty list, so it holds no CC receivers until assigned. Attachments has no
        /// such default.
        /// </summary>
        public IEnumerable<string> CCReceivers { get; set; } = new List<string>();
        public MessagePriorityEnum Priority { get; set; }
        public List<FormFileContract> Attachments { get; set; }
        public MessageMetadataContract Metadata { get; set; }
        public Guid? DepartmentReceiverId { get; set; }
    }
}
