/*
 * Free-text entry with an id, usable as either receiver or sender.
 */
using System;

namespace DomainServices.Contracts.Messages.ReceiversAndSenders
{   public class MessageTextReceiverAndSenderContract
    {
        public Guid Id { get; set; }
        public string Text { get; set; }
    }
}
