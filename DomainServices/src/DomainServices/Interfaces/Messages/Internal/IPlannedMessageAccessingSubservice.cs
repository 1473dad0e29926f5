using DomainModel.Entitites.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    /// <summary>
    /// Server-Dienst, der die Sichtbarkeit einer geplanten Nachricht für bestimmte Rolle ermittelt.
    /// </summary>
    internal interface IPlannedMessageAccessingSubservice
    {
        /// <summary>
        /// Ermittelt ob die Rolle auf die geplante Nachricht zugreifen darf.
        /// </summary>
        /// <param name="currentRoleId">Id der Rolle anhand der die Berechtigung ermittelt wird</param>
        /// <param name="plannedMessage">Geplante Nachricht auf die die Berechtigung führt werden soll</param>
        /// <returns>Wahr wenn die Rolle auf die Nachricht zugreifen darf, andernfalls.</returns>
        Task<bool> CanAccessMessage(Guid currentRoleId, PlannedMessage plannedMessage);
    }
}
