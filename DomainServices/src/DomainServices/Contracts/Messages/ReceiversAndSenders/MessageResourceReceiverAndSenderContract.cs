/*
 * Resource entry usable as a receiver or a sender. It carries its own Id and a separate
 * ResourceId, plus name, mission status, availability, email and organogram area.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages.ReceiversAndSenders
{   public class MessageResourceReceiverAndSenderContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public ResourceMissionStatusEnum? MissionStatus { get; set; }

        private MessageReceiverAvailabilityEnum? _availability;
        public MessageReceiverAvailabilityEnum? Availability { get => _availability; set => _availability = value; }
        public string Email { get; set; }
        public Guid ResourceId { get; set; }
        public Guid? OrganogramAreaId { get; set; }

        /// <summary>
        /// Field-by-field copy; every field is a value type or string, so the copy is independent
        /// of the original.
        /// </summary>
        public MessageResourceReceiverAndSenderContract ShallowCopy()
        {
            return (MessageResourceReceiverAndSenderContract)MemberwiseClone();
        }


    }
}
