/*
 * Flat row for a message list, where most descriptive fields are plain strings. Priority and
 * Status are carried as raw integers.
 */
using System;

namespace DomainServices.Dto.Mission.Messages
{
    public class GetMessageListDto
    {
        public Guid Id { get; set; }

        public DateTime DateCreated { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// These five status-like values are carried as text, not as enums, so no value checking
        /// happens at this level.
        /// </summary>
        public string Direction { get; set; }
        public string ViewStatus { get; set; }
        public string TransportWay { get; set; }
        public string TransferStatus { get; set; }
        public string Accuracy { get; set; }

        public string Text { get; set; }

        public string MessageTypeName { get; set; }

        public string JobTypeName { get; set; }

        public string SenderName { get; set; }

        public string ReceiverName { get; set; }

        public int Status { get; set; }
    }
}
