using DomainServices.Contracts.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    /// <summary>
    /// Unterdienst, der es ermöglicht eine geplante Nachricht zu löschen.
    /// </summary>
    internal interface IPlannedMessageDeletingSubservice
    {
        /// <summary>
        /// Returns false when nothing was deleted.
        /// </summary>
        Task<bool> DeletePlannedMessage(DeletePlannedMessageContract deletePlannedMessageContract);
    }
}
