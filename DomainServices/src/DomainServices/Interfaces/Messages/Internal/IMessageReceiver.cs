/*
 * Settable receiver shape with a Guid Id, a Name and a nullable availability value.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageReceiver
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public MessageReceiverAvailabilityEnum? Availability { get; set; }
    }
}
