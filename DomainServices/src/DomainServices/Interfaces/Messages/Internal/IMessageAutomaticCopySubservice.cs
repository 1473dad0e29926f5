using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    /// <summary>
    /// Creates copies of messages for their receivers.
    /// </summary>
    public interface IMessageAutomaticCopySubservice
    {
        /// <summary>
        /// Erzeugt automatische Kopien für alle Empfänger der Originalnachricht, wenn diese aus dem Einsatz heraus gelöscht werden.
        /// </summary>
        /// <param name="messageIds">IDs of original messages</param>
        Task<IEnumerable<Guid>> CreateAutomaticMessageCopies(IEnumerable<Guid> messageIds);
    }
}
