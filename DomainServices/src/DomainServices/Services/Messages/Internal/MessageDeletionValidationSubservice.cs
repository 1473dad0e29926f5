/*
 * Decides whether a message may be deleted, with a licence and synchronization override layered
 * over a rule based on category and mission.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal;
using Licensing;

namespace DomainServices.Services.Messages.Internal
{
    internal class MessageDeletionValidationSubservice : IMessageDeletionValidationSubservice
    {
        public MessageDeletionValidationSubservice()
        {
        }
        /// <summary>
        /// Example: an ExternalMessage with no mission while monitoring incoming mail gives true;
        /// the same message linked to a mission gives false.
        /// </summary>
        public bool CanDeleteMessage(
            MessageCategoryEnum messageCategory,
            Guid? messageMissionId,
            bool isIncomingMailMonitoring)
            =>
            messageCategory == MessageCategoryEnum.ExternalMessage &&
            !messageMissionId.HasValue &&
            isIncomingMailMonitoring;

        public bool CanDeleteMessage(MessageCategoryEnum messageCategory, Guid? messageMissionId, bool isIncomingMailMonitoring, bool isHandlingSynchronizationEvent, LicenseFeatures licenseFeatures)
        {
            // A synchronization event or the MessagesHide licence feature permits deletion
            // regardless of category or mission.
            if (isHandlingSynchronizationEvent || licenseFeatures.MessagesHide)
            {
                return true;
            }

            return CanDeleteMessage(messageCategory, messageMissionId, isIncomingMailMonitoring);
        }
    }
}
