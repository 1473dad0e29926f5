/*
 * Exposes HTTP endpoints under api/missions/messages for listing, reading, creating, forwarding
 * and updating mission messages, for planned messages, attachments and reskriver reports. Most
 * actions pass their bound input unchanged to one injected service and wrap the result in a 200
 * response. The class-level [Authorize] applies to every action, and most actions also carry right
 * or license-feature attributes. Post is the only action that checks license features in its own
 * body, and GetReceivers is the only one that reads the caller's session. The controller keeps no
 * per-request state beyond the readonly service fields set in the constructor.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using MiviZo.Attributes.Authorization;
using MiviZo.ModelBinders;
using DomainServices.Attributes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Common.Exceptions;
using DomainServices.Contracts.Security;
using Interfaces.Messages.Internal;
using Licensing;

namespace MiviZo.Controllers.Mission
{
	[Authorize]
	[Route("api/missions/messages")]
	public class MessagesController : Controller
	{
		/// <summary>
		/// These services are assigned once in the constructor and never reassigned, so every
		/// action uses the instances the container supplied for this controller.
		/// </summary>
		private readonly IMessageService messagesService;
		private readonly IMessagePropertyService messagePropertyService;
		private readonly IMessageProcessingService messageProcessingService;
		private readonly IMessageQueryingService messageQueryingService;
		private readonly IIncomingMessageQueryingService incomingMessageQueryingService;
		private readonly IOutgoingMessageQueryingService outgoingMessageQueryingService;
		private readonly IPlannedMessageQueryingService plannedMessageQueryingService;
		private readonly INoteMessageQueryingService noteMessageQueryingService;
		private readonly IMessageForwardingService messageForwardingSubservice;
		private readonly IMessageHistoryService messageHistoryService;
		private readonly IPlannedMessageService plannedMessageService;
		private readonly IMessageMarkAsNotedService messageMarkAsNotedService;
		private readonly IMessageAttachmentService messageAttachmentService;
		private readonly ILicenseManager licenseManager;
		private readonly IMessageViewStatusChangingService messageViewStatusChangingService;
		private readonly IRelatedMessageService relatedMessageService;
		private readonly IReskriverService reskriverService;
		private readonly IUserSessionManager userSessionManager;

		/// <summary>
		/// ASP.NET Core resolves every parameter from dependency injection when it creates the
		/// controller. The parameters are in a different order from the fields, which does not
		/// matter because each one is assigned by name.
		/// </summary>
		public MessagesController(
			IMessageService messagesService,
			IMessagePropertyService messagePropertyService, 
			IMessageProcessingService messageProcessingService, 
			IMessageQueryingService messageQueryingService,
			IMessageForwardingService messageForwardingSubservice,
			IMessageHistoryService messageHistoryService,
			IPlannedMessageService plannedMessageService,
			IMessageMarkAsNotedService messageMarkAsNotedService,
			IMessageAttachmentService messageAttachmentService,
			IIncomingMessageQueryingService incomingMessageQueryingService,
			IOutgoingMessageQueryingService outgoingMessageQueryingService,
			IPlannedMessageQueryingService plannedMessageQueryingService,
			INoteMessageQueryingService noteMessageQueryingService,
			ILicenseManager licenseManager,
			IMessageViewStatusChangingService messageViewStatusChangingService,
			IRelatedMessageService relatedMessageService,
			IReskriverService reskriverService,
			IUserSessionManager userSessionManager)
		{
			this.messagesService = messagesService;
			this.messagePropertyService = messagePropertyService;
			this.messageProcessingService = messageProcessingService;
			this.messageQueryingService = messageQueryingService;
			this.messageForwardingSubservice = messageForwardingSubservice;
			this.plannedMessageService = plannedMessageService;
			this.messageHistoryService = messageHistoryService;
			this.messageMarkAsNotedService = messageMarkAsNotedService;
			this.messageAttachmentService = messageAttachmentService;
			this.incomingMessageQueryingService = incomingMessageQueryingService;
			this.outgoingMessageQueryingService = outgoingMessageQueryingService;
			this.plannedMessageQueryingService = plannedMessageQueryingService;
			this.noteMessageQueryingService = noteMessageQueryingService;
			this.licenseManager = licenseManager;
			this.messageViewStatusChangingService = messageViewStatusChangingService;
			this.relatedMessageService = relatedMessageService;
			this.reskriverService = reskriverService;
			this.userSessionManager = userSessionManager;

		}

		/// <summary>
		/// Only the class-level [Authorize] applies here, so any authenticated caller can read the
		/// configuration regardless of message rights.
		/// </summary>
		[HttpGet("configuration")]
		public async Task<IActionResult> Configuration()
		{
			return Ok(await messagesService.GetConfiguration());
		}

		/// <summary>
		/// This action and CheckMessageExistence take the same filter contract and the same right.
		/// They differ only in which querying-service method they call.
		/// </summary>
		[HttpPost("check-message-existence-with-status")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> CheckMessageExistenceWithStatus([FromBody] MessageExistenceForSpecificRolesFilterContract filter)
		{
			return Ok(await messageQueryingService.CheckMessageExistenceWithStatus(filter));
		}

		[HttpPost("check-message-existence")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> CheckMessageExistence([FromBody] MessageExistenceForSpecificRolesFilterContract filter)
		{
			return Ok(await messageQueryingService.CheckMessageExistence(filter));
		}

		/// <summary>
		/// The list endpoints use POST so the filter contract travels in the request body. The
		/// incoming, outgoing and notes lists carry no right attribute, unlike the planned list
		/// below.
		/// </summary>
		[HttpPost("list/incoming")]
		public async Task<IActionResult> GetIncomingMessages([FromBody] MissionMessagesFilterContract filter)
		{
			return Ok(await incomingMessageQueryingService.Get(filter));
		}

		[HttpPost("list/outgoing")]
		public async Task<IActionResult> GetOutgoingMessages([FromBody] MissionMessagesFilterContract filter)
		{
			return Ok(await outgoingMessageQueryingService.Get(filter));
		}

		[HttpPost("list/notes")]
		public async Task<IActionResult> GetNotes([FromBody] MissionMessagesFilterContract filter)
		{
			return Ok(await noteMessageQueryingService.Get(filter));
		}

		/// <summary>
		/// The planned list requires the Messages_Planned right and the ReminderPreplan feature.
		/// The single-planned-message endpoints below pair the same feature with Messages_Incoming
		/// instead.
		/// </summary>
		[HttpPost("list/planned")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Planned)]
		[HasLicenseFeature("ReminderPreplan")]
		public async Task<IActionResult> GetPlannedMessages([FromBody] MissionMessagesFilterContract filter)
		{
			return Ok(await plannedMessageQueryingService.Get(filter));
		}

		/// <summary>
		/// The {id:Guid} constraint only controls which paths match. The action binds no id
		/// parameter and passes the body contract to the service as it is.
		/// </summary>
		[HttpPost("planned/{id:Guid}/send")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		[HasLicenseFeature("ReminderPreplan")]
		public async Task<IActionResult> SendPlanned([FromBody] SendPlannedMessageContract sendPlannedMessageContract)
		{
			return Ok(await plannedMessageService.SendPlannedMessage(sendPlannedMessageContract));
		}

		/// <summary>
		/// A DELETE with a [FromBody] contract, so clients must send a body. The route id is only
		/// matched, not bound.
		/// </summary>
		[HttpDelete("planned/{id:Guid}")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		[HasLicenseFeature("ReminderPreplan")]
		public async Task<IActionResult> DeletePlanned([FromBody] DeletePlannedMessageContract deletePlannedMessageContract)
		{
			return Ok(await plannedMessageService.DeletePlannedMessage(deletePlannedMessageContract));
		}

		[HttpGet("planned/{id:Guid}")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		[HasLicenseFeature("ReminderPreplan")]
		public async Task<IActionResult> GetPlanned(Guid id)
		{
			return Ok(await plannedMessageService.GetPlannedMessage(id));
		}

		[HttpPost("related-messages")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> GetRelatedMessages([FromBody] GetRelatedMessagesContract getRelatedMessagesContract)
		{
			return Ok(await relatedMessageService.GetRelatedMessages(getRelatedMessagesContract));
		}

		/// <summary>
		/// The route id is bound separately from the body contract.
		/// </summary>
		[HttpPatch("{id:Guid}/status")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> UpdateStatus(Guid id, [FromBody] MessageStatusProcessingContract messageStatusProcessingContract)
		{
			// Copying the route id into the contract makes the path authoritative. If the body
			// carries a different MessageId, it is overwritten before the status change runs.
			messageStatusProcessingContract.MessageId = id;

			return Ok(await messageProcessingService.ChangeProcessingStatus(messageStatusProcessingContract));
		}

		[HttpGet("{id:Guid}")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> Get(Guid id)
		{
			return Ok(await messageQueryingService.GetMessage(id));
		}

		/// <summary>
		/// missionId comes from the path and roleId from the query string; both are passed to the
		/// service that builds the new-message form.
		/// </summary>
		[HttpGet("form/{missionId:Guid}")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> GetForm(Guid missionId, [FromQuery] Guid roleId)
		{
			return Ok(await messagesService.GetForm(missionId, roleId));
		}

		/// <summary>
		/// The contract is built by the custom JsonWithFilesFormDataModelBinder from the form field
		/// named FormData. The license checks below run before anything reaches AddMessage.
		/// </summary>
		[HttpPost]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		[VirusScan]
		public async Task<IActionResult> Post([ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")] AddMessageContract addMessageContract)
		{
			// The license is loaded on every call, so a change in enabled features takes effect on
			// the next request.
			License license = await licenseManager.GetLicense();

			// The three checks run in order, and the first failing one throws. A message with
			// attachments and extended-view properties, sent when both features are off, is
			// rejected with "Attachments" only. A message that sets none of the three property
			// groups passes whatever the license holds.
			if (addMessageContract.HasAnyAttachments && !license.Features.Attachments)
			{
				throw new LicenseFeatureIsDisabledException("Attachments");
			}

			if (addMessageContract.HasExtendedViewPropertiesSet && !license.Features.MessageExtendedView)
			{
				throw new LicenseFeatureIsDisabledException("MessageExtendedView");
			}

			if (addMessageContract.HasReminderPreplanPropertiesSet && !license.Features.ReminderPreplan)
			{
				throw new LicenseFeatureIsDisabledException("ReminderPreplan");
			}

			return Ok(await messagesService.AddMessage(addMessageContract));
		}

		/// <summary>
		/// Forwarding returns an empty 200 with no body. The messageId route segment is matched but
		/// the service receives only the body contract.
		/// </summary>
		[HttpPost("{messageId:Guid}/forward")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> ForwardMessage([FromBody] ForwardMessageContract forwardMessageContract)
		{
			await messageForwardingSubservice.ForwardMessage(forwardMessageContract);
			return Ok();
		}

		[HttpPatch("viewed")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> MessageViewed([FromBody] MessageViewedContract updateContract)
		{
			return Ok(await messageViewStatusChangingService.MessageViewed(updateContract));
		}

		[HttpPatch("mark-as-noted")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> MarkAsNoted([FromBody] MessageMarkAsNotedContract updateContract)
		{
			return Ok(await messageMarkAsNotedService.MarkAsNoted(updateContract));
		}

		[HttpGet("{messageId:Guid}/forward/form")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<ActionResult<GetForwardMessageFormContract>> GetForwardMessageForm(Guid messageId, Guid missionId, Guid roleId)
		{
			GetForwardMessageFormContract response = await messageForwardingSubservice.GetForm(messageId, missionId, roleId);

			return Ok(response);
		}

		/// <summary>
		/// The four flag endpoints share MessageFlagUpdateContract. Each one maps to its own
		/// property-service method, so the route alone decides which flag is changed.
		/// </summary>
		[HttpPatch("favourite-message")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<ActionResult> UpdateFavouriteMessageFlag([FromBody] MessageFlagUpdateContract updateContract)
		{
			return Ok(await messagePropertyService.UpdateFavouriteMessageFlag(updateContract));
		}

		[HttpPatch("situation-report")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> UpdateSituationReportFlag([FromBody] MessageFlagUpdateContract updateContract)
		{
			return Ok(await messagePropertyService.UpdateSituationReportFlag(updateContract));
		}

		[HttpPatch("press-release")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> UpdatePressReleaseFlag([FromBody] MessageFlagUpdateContract updateContract)
		{
			return Ok(await messagePropertyService.UpdatePressReleaseFlag(updateContract));
		}

		[HttpPatch("news-message")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> UpdateNewsMessageFlag([FromBody] MessageFlagUpdateContract updateContract)
		{
			return Ok(await messagePropertyService.UpdateNewsMessageFlag(updateContract));
		}

		/// <summary>
		/// The location update goes through the same property service as the flags, with its own
		/// contract type.
		/// </summary>
		[HttpPatch("location")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> UpdateMessageLocation([FromBody] MessageLocationUpdateContract updateContract)
		{
			return Ok(await messagePropertyService.UpdateMessageLocation(updateContract));
		}

		/// <summary>
		/// Hiding is a PATCH handled by the property service, not an HTTP DELETE, even though it
		/// takes MessageDeleteContract.
		/// </summary>
		[HttpPatch("hide")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> HideMessage([FromBody] MessageDeleteContract deleteContract)
		{
			return Ok(await messagePropertyService.HideMessage(deleteContract));
		}

		/// <summary>
		/// The history lookup receives only the message id from the path.
		/// </summary>
		[HttpGet("message-history/{messageId:Guid}")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> MessageHistory(Guid messageId)
		{
			return Ok(await messageHistoryService.GetHistory(messageId));
		}

		/// <summary>
		/// The CC-receiver lookup is a POST so its contract is sent in the body.
		/// </summary>
		[HttpPost("message-cc-receivers")]
		[HasAnyActiveRight(PermissionRightsEnum.Messages_Incoming)]
		public async Task<IActionResult> GetCcReceivers([FromBody] GetMessageCcReceiversContract contract)
		{
			return Ok(await messageQueryingService.GetCcReceivers(contract));
		}

		/// <summary>
		/// The attachment endpoints carry no right attribute, so only the class-level
		/// authentication applies.
		/// </summary>
		[HttpGet("{messageId:Guid}/attachments")]
		public async Task<IActionResult> GetAttachmentsMetadata(Guid messageId)
		{
			return Ok(await messageAttachmentService.GetMessageAttachmentsMetadata(messageId));
		}

		/// <summary>
		/// FileLocationContract has no source attribute. Because GET requests have no body, it is
		/// bound from query and route values.
		/// </summary>
		[HttpGet("attachment/content")]
		public async Task<ActionResult> DownloadFile(FileLocationContract contract)
		{
			DownloadResultContract data = await messageAttachmentService.DownloadAttachment(contract);
			// Passing data.Name as the download name makes the response a file download that
			// carries the stored attachment name and MIME type.
			return File(data.Content, data.MimeType, data.Name);
		}

		/// <summary>
		/// Unlike most routes here, {missionId} has no :Guid constraint, so this route matches any
		/// segment value.
		/// </summary>
		[HttpGet("news/{missionId}")]
		public async Task<IActionResult> GetNewsMessages(Guid missionId)
		{
			return Ok(await messageQueryingService.GetNewsMessages(missionId));
		}
		/// <summary>
		/// The body is read as a single JSON string and handed to createReportPDF together with a
		/// number. The press, status and bmh create endpoints pass 1, 0 and 2.
		/// </summary>
		[HttpPost("reskriver/create/press")]
		public async Task<IActionResult> createReskriverPressreport([FromBody] string jsonInput)
		{
			return Ok(await reskriverService.createReportPDF(1, jsonInput));
		}

		[HttpPost("reskriver/create/status")]
		public async Task<IActionResult> createReskriverStatusreport([FromBody] string jsonInput)
		{
			return Ok(await reskriverService.createReportPDF(0, jsonInput));
		}

		[HttpPost("reskriver/create/bmh")]
		public async Task<IActionResult> createReskriverBMHreport([FromBody] string jsonInput)
		{
			return Ok(await reskriverService.createReportPDF(2, jsonInput));
		}

		/// <summary>
		/// The get endpoints use the same numbers as the matching create endpoints, 1, 0 and 2. The
		/// service call is not awaited, and its return value goes straight into Ok.
		/// </summary>
		[HttpGet("reskriver/get/press/{id}")]
		public async Task<IActionResult> getLatestReskriverPressreportText(Guid id)
		{
			return Ok(reskriverService.getLatestReportData(id, 1));
		}

		[HttpGet("reskriver/get/status/{id}")]
		public async Task<IActionResult> getLatestReskriverStatusreportText(Guid id)
		{
			return Ok(reskriverService.getLatestReportData(id, 0));
		}

		[HttpGet("reskriver/get/bmh/{id}")]
		public async Task<IActionResult> getLatestReskriverBMHreportText(Guid id)
		{
			return Ok(reskriverService.getLatestReportData(id, 2));
		}
		
		/// <summary>
		/// The caller's session is resolved first because its DepartmentStationId is the second
		/// argument to the receiver query. Two users asking for the same mission can get different
		/// receiver lists depending on their station.
		/// </summary>
		[HttpGet("possible-receivers/{missionId}")]
		public async Task<IActionResult> GetReceivers(Guid missionId)
		{
			UserSessionContract userSession = await this.userSessionManager.GetCurrentUserSession();
			return Ok(await this.messagesService.GetVideoDokumentationReceivers(missionId, userSession.DepartmentStationId));
		}
	}
}
