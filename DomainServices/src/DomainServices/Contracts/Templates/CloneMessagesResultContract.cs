/*
 * Holds two settable lists, of Message and MessageNumber entities, which stay null until assigned.
 */
using DomainModel.Entitites.Messages;
using System.Collections.Generic;

namespace DomainServices.Contracts.Templates
{
    public class CloneMessagesResultContract
    {
        public List<Message> Messages { get; set; }
        public List<MessageNumber> MessageNumbers { get; set; }
    }
}
