using Common.Enums.EntityEnums;
using Licensing;
using System;

namespace DomainServices.Interfaces.Messages.Internal
{
    /// <summary>
    /// Decides whether a message may be deleted.
    /// </summary>
    public interface IMessageDeletionValidationSubservice
    {
        /// <summary>
        /// Prüft, ob die Nachricht gelöscht werden darf, indem das Löschen der Nachricht unter <para/>
        /// bestimmten Bedingungen verboten wird.
        /// </summary>
        /// <param name="messageCategory">Nachrichtenkategorie</param>
        /// <param name="messageMissionId">Einsatz, in dem Nachricht erstellt und verwaltet wird</param>
        /// <param name="isIncomingMailMonitoring">Wert dieses Flags ist auf 'True' gesetzt, wenn Lesebestätigung der Mails <para/>
        /// von eingehenden Nachrichten registriert wird. Ansonsten ist der Wert auf 'False' gesetzt.</param>
        /// <returns>Wert ist 'True' wenn Nachricht gelöscht werden kann, ansonsten ist der Wert 'False'</returns>
        bool CanDeleteMessage(MessageCategoryEnum messageCategory, Guid? messageMissionId, bool isIncomingMailMonitoring);

        /// <summary>
        /// Prüft, ob die Nachricht gelöscht werden darf, indem das Löschen der Nachricht unter <para/>
        /// bestimmten Bedingungen verboten wird.
        /// </summary>
        /// <param name="messageCategory">Nachrichtenkategorie</param>
        /// <param name="messageMissionId">Einsatz, in dem Nachricht erstellt und verwaltet wird</param>
        /// <param name="isIncomingMailMonitoring">Wert dieses Flags ist auf 'True' gesetzt, wenn Lesebestätigung der Mails <para/>
        /// von eingehenden Nachrichten registriert wird. Ansonsten ist der Wert auf 'False' gesetzt.</param>
        /// <param name="isHandlingSynchronizationEvent">Wert dieses Flags ist auf 'True' gesetzt, wenn die Löschoperation aus dem Empfang eines Synchronisationsereignisses resultiert.<para/>
        /// Ansonsten ist der Wert auf 'False' gesetzt.</param>
        /// <param name="licenseFeatures">Lizenz will check out for presence of MispolRufsystem</param>
        /// <returns>Wert ist 'True' wenn Nachricht gelöscht werden kann, ansonsten ist der Wert 'False'</returns>
        bool CanDeleteMessage(MessageCategoryEnum messageCategory, Guid? messageMissionId, bool isIncomingMailMonitoring, bool isHandlingSynchronizationEvent, LicenseFeatures licenseFeatures);
    }
}
