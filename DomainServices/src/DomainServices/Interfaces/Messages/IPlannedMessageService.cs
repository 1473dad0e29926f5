using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages
{
    /// <summary>
    /// Serverdienst, der das Erstellen und senden von geplanten Nachrichten ermöglicht.
    /// </summary>
    public interface IPlannedMessageService
    {
        /// <summary>
        /// Sendet eine geplante Nachricht.
        /// </summary>
        /// <param name="sendPlannedMessageContract">Vertrag, der die Informationen enthält welche Nachricht versendet wird.</param>
        /// <returns>Task beendet, wenn die Nachricht gesendet wurde.</returns>
        Task<OperationResultContract> SendPlannedMessage(SendPlannedMessageContract sendPlannedMessageContract);

        /// <summary>
        /// Löscht eine geplante Nachricht.
        /// </summary>
        /// <param name="deletePlannedMessageContract">Vertrag, der die Informationen enthält welche Nachricht gelöscht wird.</param>        
        Task<OperationResultContract> DeletePlannedMessage(DeletePlannedMessageContract deletePlannedMessageContract);

        /// <summary>
        /// Liefert die geplante Nachricht.
        /// </summary>
        /// <param name="id">Id der entsprechende geplante Nachricht</param>
        /// <returns>Die geplante Nachricht.</returns>
        Task<GetPlannedMessageContract> GetPlannedMessage(Guid id);
    }
}
