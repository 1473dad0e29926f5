using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    /// <summary>
    /// Unterdienst, der das Erstellen von geplanten Nachrichten ermöglicht.
    /// </summary>
    internal interface IPlannedMessageAddingSubservice
    {
        /// <summary>
        /// Returns the id of the new planned message.
        /// </summary>
        Task<Guid> AddPlannedMessage(AddPlannedMessageDto plannedMessageDto);
    }
}
