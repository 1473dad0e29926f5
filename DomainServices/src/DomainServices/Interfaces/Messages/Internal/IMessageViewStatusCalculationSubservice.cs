using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using System;
using System.Linq.Expressions;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageViewStatusCalculationSubservice
    {
        /// <summary>
        /// Erzeugt ein Prädikativ zur Filterung von nicht gesehenen Notizen.
        /// </summary>
        /// <param name="roleId">Id der Rolle für die gefiltert werden soll</param>
        /// <param name="departmentId">Id der Abteilung für die gefiltert werden soll</param>
        /// <param name="isRadio">Bestimmt ob die aktuelle Rolle Funk ist.</param>
        /// <returns>Liefert die Ausdrucksstruktur des Prädikativs zurück.</returns>
        Expression<Func<Message, bool>> CreatePredicateForNotViewedNoteMessage(Guid roleId, Guid? departmentId, bool isRadio);

        /// <summary>
        /// Erzeugt ein Prädikativ zur Filterung von nicht gesehenen eingehenden Nachrichten.
        /// </summary>
        /// <param name="isQualityManager">Bestimmt ob die aktuelle Rolle QM ist.</param>
        /// <param name="isAssistant">Bestimmt ob die aktuelle Rolle Assistent ist.</param>
        /// <param name="isRadio">Bestimmt ob die aktuelle Rolle Funk ist.</param>
        /// <returns>Liefert die Ausdrucksstruktur des Prädikativs zurück.</returns>
        Expression<Func<Message, bool>> CreatePredicateForNotViewedIncomingMessage(bool isQualityManager, bool isAssistant, bool isRadio);

        /// <summary>
        /// Bestimmt ob die Nachricht für den aktuellen Benutzer als gesehen markiert wird.
        /// </summary>
        /// <param name="messageCategory">Nachrichtenkategorie</param>
        /// <param name="viewStatus">Aktuelle Sichtkennzeichnung der Nachricht</param>
        /// <param name="currentRoleId">Aktuelle Rolle</param>
        /// <param name="currentDepartmentStationId">Id der Abteilung der aktuellen Rolle</param>
        /// <param name="isQualityManager">Bestimmt ob die aktuelle Rolle QM ist</param>
        /// <param name="isAssistant">Bestimmt ob die aktuelle Rolle Assistent ist</param>
        /// <param name="isRadio">Bestimmt ob die aktuelle Rolle Funk ist</param>
        /// <param name="creatorRoleId">Rollen-Id des Ersteller der Nachricht</param>
        /// <param name="creatorDepartmentStationId">Id der Abteilung der Ersteller-Rolle</param>
        /// <param name="receiverRoleId">Rollen-Id des Empfängers der Nachricht</param>
        /// <param name="receiverDepartmentStationId">Id der Abteilung der Empfänger-Rolle</param>
        /// <param name="senderRoleId">Rollen-Id des Senders der Nachricht</param>
        /// <param name="senderDepartmentStationId">Id der Abteilung der Sender-Rolle</param>
        /// <returns>Wahr wenn die Nachricht für den aktuellen Benutzer als gelesen markiert ist, andernfalls falsch.</returns>
        bool IsViewedByRole(
            MessageCategoryEnum messageCategory,
            MessageViewStatusEnum viewStatus,
            Guid currentRoleId,
            Guid? currentDepartmentStationId,
            bool isQualityManager,
            bool isAssistant,
            bool isRadio,
            Guid? creatorRoleId,
            Guid? creatorDepartmentStationId,
            Guid? receiverRoleId,
            Guid? receiverDepartmentStationId,
            Guid? senderRoleId,
            Guid? senderDepartmentStationId);
    }
}
