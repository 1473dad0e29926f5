using Common.Enums.EntityEnums;
using Contracts.Messages;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Maps.MapNotes;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Victims;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Contracts.MapObjects.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages
{
	/// <summary>
	/// Synchronisiert Nachrichten zwischen Clients, indem sie Synchronisationsereignisse sendet.
	/// </summary>
	public interface IMessageSynchronizationSubservice
	{
		/// <summary>
		/// Sendet ein Ereignis, welches aus dem Hinzufügen einer Nachricht resultiert.
		/// </summary>
		Task PublishAddMessageEvent(AddMessageContract addMessageContract, DateTime? simulationMessageDeploymentDate = null);

		/// <summary>
		/// Sendet ein Ereignis, welches aus dem Hinzufügen einer Nachricht von einer Externen Schnittstelle5 resultiert.
		/// </summary>
		Task PublishAddMessageFromApiEvent(AddApiMessageContract addMessageContract, DateTime? simulationMessageDeploymentDate = null);

		/// <summary>
		/// Sendet ein Ereignis, welches aus dem Anzeigen einer Nachricht resultiert.
		/// </summary>
		Task PublishMessageViewedEvent(MessageViewedContract messageViewedContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Änderung einer globalen Nummer einer Nachricht auf 'Adminoberfläche resultiert.
		/// </summary>
		Task PublishAssignGlobalNumberEvent(List<AssignMessageNumberRequestDto> dtos, Guid missionId, Guid siteId);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Änderung eines Flag einer Nachricht resultiert.
		/// </summary>
		Task PublishBasicUpdateFlagEvent(MessageFlagUpdateContract messageFlagUpdateContract, SynchronizationEventType synchronizationEventType);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Änderung der Favoritennachricht-Kennzeichnung einer Nachricht resultiert.
		/// </summary>
		Task PublishUpdateFavouriteMessageFlagEvent(MessageFlagUpdateContract messageFlagUpdateContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Änderung eines Ortes einer Nachricht resultiert.
		/// </summary>
		Task PublishUpdateMessageLocationEvent(MessageLocationUpdateContract messageLocationUpdateContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus dem Löschen einer Nachricht resultiert.
		/// </summary>
		Task PublishDeleteMessageEvent(MessageDeleteContract messageDeleteContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Abzeichnung einer Nachricht resultiert.
		/// </summary>
		Task PublishMarkAsNotedEvent(MessageMarkAsNotedContract messageMarkAsNotedContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Änderung des Vorgangsstatus einer Nachricht resultiert.
		/// </summary>
		Task PublishChangeProcessingStatusEvent(MessageStatusProcessingContract messageStatusProcessingContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Weiterleitung einer Nachricht resultiert.
		/// </summary>
		Task PublishForwardMessageEvent(ForwardMessageContract forwardMessageContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus dem versenden einer geplnaten Nachricht resultiert.
		/// </summary>
		Task PublishSendPlannedMessageEvent(SendPlannedMessageContract sendPlannedMessageContract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus dem löschen einer geplnaten Nachricht resultiert.
		/// </summary>
		Task PublishDeletePlannedMessageEvent(DeletePlannedMessageContract deletePlannedMessageContract);

		/// <summary>
		/// Sendet ein Ereignis, wenn eine E-Mail-Nachricht versendet wurde.
		/// </summary>
		Task PublishEmailMessageSentEvent(Guid messageId);

		/// <summary>
		/// Sendet ein Ereignis, welches aus dem Hinzufügen einer Crm-Aufgabe resultiert.
		/// </summary>
		Task PublishAddCrmTaskEvent(AddCrmTaskContract contract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus dem Bearbeiten einer Crm-Aufgabe resultiert.
		/// </summary>
		Task PublishUpdateCrmTaskEvent(EditCrmTaskContract contract);

		/// <summary>
		/// Sendet ein Ereignis, welches aus der Sortierung der Crm-Aufgabenliste resultiert.
		/// </summary>
		Task PublishSetCrmTaskOrderEvent(SetCrmTaskOrderContract setCrmTaskOrderContract);

		/// <summary>
		/// Shares a structure change message with other clients.
		/// </summary>
		Task PublishSendStructureChangeMessageEvent(SendStructureChangeMessageContract sendStructureChangeMessageContract);

		/// <summary>
		/// Shares a dispatch note with other clients.
		/// </summary>
		Task PublishSendDispatchNoteEvent(SendDispatchNoteContract contract);

		/// <summary>
		/// Publishes an event to send an update of informationen for an existing message marker.
		/// </summary>
		Task PublishUpdateMessageMarkerEvent(UpdateMessageMarkerContract updateMessageMarkerContract);

		/// <summary>
		/// Publishes an event to send an deletion of informationen for an existing message marker.
		/// </summary>
		Task PublishDeleteMessageMarkerEvent(DeleteMessageMarkerContract deleteMessageMarkerContract);

		/// <summary>
		/// Sends the report about the victims.
		/// </summary>
		Task PublishSendVictimsReportEvent(SendVictimsReportContract sendVictimsReportContract);

		/// <summary>
		/// Sends the map note
		/// </summary>
		Task PublishSendMapNoteEvent(SendMapNoteContract sendMapNoteContract);

        /// <summary>
        /// Sends an event when an attachment is added to a message via API.
        /// </summary>
        Task PublishAddMessageAttachmentEvent(AddMessageAttachmentContract addMessageAttachmentContract);

        /// <summary>
        /// Sends an event when a telemetry message is send to the mission messages.
        /// Telemetry messages are special messages, that are created by the shared context with a messageCategory = None.
        /// This message is then send via the synchronization subservice to the mission messages.
        /// </summary>
        Task PublishSendTelemetryMessageEvent(SendTelemetryMessageContract sendTelemetryMessageContract);

        /// <summary>
        /// Shares a video documentation message with other clients.
        /// </summary>
        Task PublishSendVideoDokumentationEvent(SendVideoDokumentationMessageContract sendContract);
	}
}
