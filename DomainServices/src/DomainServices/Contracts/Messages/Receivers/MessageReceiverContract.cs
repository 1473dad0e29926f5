/*
 * Base receiver entry with id, names and availability; subclasses override Type to say which kind
 * of receiver they are.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal;
using System;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageReceiverContract : IMessageReceiver
    {
        /// <summary>
        /// A virtual getter-only property with an initializer: the base reports Text, and subclass
        /// overrides replace that value.
        /// </summary>
        public virtual MessageReceiverKindEnum Type { get; } = MessageReceiverKindEnum.Text;
        public Guid Id { get; set; }
        public string Name { get; set; }

        public string DropdownName { get; set; }
        public string ShortName { get; set; }

        private MessageReceiverAvailabilityEnum? _availability;
        public MessageReceiverAvailabilityEnum? Availability { get => _availability; set => _availability = value; }
    }
}
