using System.Collections.Generic;

namespace DomainServices.Dto.Messages
{
    /// <summary>
    /// Mission Sender Receiver Names
    /// </summary>
    public class MessageSenderReceiverDto
    {
        /// <summary>
        /// Sender Names
        /// </summary>
        public List<string>? SenderNames { get; set; }
        /// <summary>
        /// Receiver Names
        /// </summary>
        public List<string>? ReceiverNames { get; set; }
    }
}
