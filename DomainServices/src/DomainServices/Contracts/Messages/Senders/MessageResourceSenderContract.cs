/*
 * Mission resource sender with its mission status and organogram area.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages.Senders
{
    public class MessageResourceSenderContract : MessageSenderContract
    {
        public override MessageSenderKindEnum Type => MessageSenderKindEnum.MissionResource;

        public ResourceMissionStatusEnum? MissionStatus { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        /// <summary>
        /// Field-by-field copy; its fields are values and strings, so the copy can change without
        /// touching the original.
        /// </summary>
        public MessageResourceSenderContract ShallowCopy()
        {
            return (MessageResourceSenderContract)MemberwiseClone();
        }
    }
}
