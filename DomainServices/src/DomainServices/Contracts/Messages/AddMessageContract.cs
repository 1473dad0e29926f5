/*
 * Holds the input for creating a message and turns it into an AddMessageDto. Validate adds checks
 * that span several fields. ToDto should only run after those checks pass, because it unwraps the
 * nullable required fields with .Value. It also converts the nested receiver, CC receiver and
 * sender contracts through their own ToDto methods, and builds a simulation deployment entry when
 * one is attached. The Has... properties report which optional groups are filled: timing,
 * attachments and map address.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Simulation.Scheduler;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Messages
{
	public class AddMessageContract : IValidatableObject
	{
		public Guid? PlannedMessageId { get; set; }
		[TranslatedRequired]
		public string Text { get; set; }
		[TranslatedRequired]
		public Guid? MissionId { get; set; }
		[TranslatedRequired]
		public Guid? RoleId { get; set; }
		[TranslatedRequired]
		public IEnumerable<AddMessageReceiverContract> Receivers { get; set; }
		public IEnumerable<AddMessageCCReceiverContract> CCReceivers { get; set; }
		public AddMessageSenderContract Sender { get; set; }
		[TranslatedRequired]
		public Guid? MessageTypeId { get; set; }
		public Guid? MessageSubTypeId { get; set; }
		[TranslatedRequired]
		public MessageDirectionEnum? Direction { get; set; }
		[TranslatedRequired]
		public MessageTransportWayEnum? TransportWay { get; set; }
		[TranslatedRequired]
		public MessagePriorityEnum? Priority { get; set; }
		[TranslatedRequired]
		public MessageProcessingStatusEnum? Status { get; set; }
		[TranslatedRequired]
		public MessageAccuracyEnum? Accuracy { get; set; }
		[TranslatedRequired]
		public bool? IsNote { get; set; }
		/// <summary>
		/// Defaults to true, so a request that leaves it out counts as one to send.
		/// </summary>
		public bool ShouldBeSent { get; set; } = true;
		public DateTime? DatePlannedAt { get; set; }
		public TimeSpan? TimePlannedAt { get; set; }
		public DateTime? AlarmAt { get; set; }
		public string MapAddress { get; set; }
		public double? MapLatitude { get; set; }
		public double? MapLongitude { get; set; }
		public IEnumerable<IFormFile> UploadedAttachments { get; set; }
		public List<FormFileSynchronizationContract> UploadedAttachmentsForSynchronization { get; set; }
		public IEnumerable<MessageDocumentArchiveAttachmentContract> DocumentArchiveAttachments { get; set; }
		public IEnumerable<MessageDocumentArchiveAttachmentContract> DocumentArchiveMessageAttachments { get; set; }
		/// <summary>
		/// True when the uploaded files or either document-archive list holds at least one item; a
		/// null list and an empty list count alike.
		/// </summary>
		public bool HasAnyAttachments
			=> (UploadedAttachments != null && UploadedAttachments.Any())
			   || (DocumentArchiveAttachments != null && DocumentArchiveAttachments.Any())
			   || (DocumentArchiveMessageAttachments != null && DocumentArchiveMessageAttachments.Any());
		/// <summary>
		/// Either coordinate alone is enough; an empty address does not count, but a
		/// whitespace-only one does.
		/// </summary>
		public bool HasAddressSet => !string.IsNullOrEmpty(MapAddress) || MapLongitude.HasValue || MapLatitude.HasValue;
		public bool HasExtendedViewPropertiesSet => HasReminderPreplanPropertiesSet || HasAnyAttachments || HasAddressSet;
		public bool HasReminderPreplanPropertiesSet => TimePlannedAt.HasValue || DatePlannedAt.HasValue || AlarmAt.HasValue;
		public DeploySimulationMessageContract SimulationMessageDeployment { get; set; }
		public bool IsStorybookMessagePrint { get; set; }
		public Guid? RelatedMessageId { get; set; }

		/// <summary>
		/// Accuracy, Direction, IsNote, MessageTypeId, MissionId, Priority, Status and TransportWay
		/// must have values, or .Value throws InvalidOperationException. A deployment needs either
		/// the date argument or its own Date.
		/// </summary>
		public AddMessageDto ToDto(List<MessageAttachmentDto> attachments, DateTime? simulationMessageDeploymentDate = null)
		{
			// PlannedAt adds TimePlannedAt, or zero if it is missing, to DatePlannedAt: a midnight
			// date with 14:30 becomes 14:30 that day, and without a date the time is dropped.
			// Status is cast by numeric value, so MessageProcessingStatusEnum and
			// MessageStatusEnum must keep matching numbers. The date argument overrides the
			// deployment's own date.
			var addMessageDto = new AddMessageDto
			{
				ShouldBeSent = ShouldBeSent,
				PlannedMessageId = PlannedMessageId,
				Accuracy = Accuracy!.Value,
				AlarmAt = AlarmAt,
				Direction = Direction!.Value,
				IsNote = IsNote!.Value,
				MapAddress = MapAddress,
				MapLatitude = MapLatitude,
				MapLongitude = MapLongitude,
				MessageSubTypeId = MessageSubTypeId,
				MessageTypeId = MessageTypeId!.Value,
				MissionId = MissionId!.Value,
				PlannedAt = DatePlannedAt == null ? null : DatePlannedAt.Value.Add(TimePlannedAt ?? TimeSpan.Zero),
				Priority = Priority!.Value,
				Status = (MessageStatusEnum)Status!.Value,
				Text = Text,
				TransportWay = TransportWay!.Value,
				Sender = Sender?.ToDto(),
				Attachments = attachments,
				SimulationMessageDeployment = SimulationMessageDeployment != null
					? new SimulationMessageDeploymentDto
					{
						Id = SimulationMessageDeployment.Id,
						MissionId = MissionId!.Value,
						Date = simulationMessageDeploymentDate ?? SimulationMessageDeployment.Date!.Value,
						Level = SimulationMessageDeployment.Level,
						ConfirmedValidationResults = SimulationMessageDeployment.ConfirmedValidationResults
					}
					: null,
				IsStorybookMessagePrint = IsStorybookMessagePrint,
				RelatedMessageId = RelatedMessageId
			};

			// Receivers and CCReceivers are only assigned when present, so null leaves the dto's
			// default in place.
			if (Receivers != null)
			{
				addMessageDto.Receivers = Receivers.Select(r => r.ToDto()).ToList();
			}

			if (CCReceivers != null)
			{
				addMessageDto.CCReceivers = CCReceivers.Select(r => r.ToDto()).ToList();
			}

			return addMessageDto;
		}

		/// <summary>
		/// Rules run lazily as results are enumerated, and each failing rule yields its own error,
		/// so one request can get several.
		/// </summary>
		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			// A null Status also differs from Open and triggers the rule, while IsNote must be
			// exactly false, so a null IsNote skips it.
			if (this.Status != MessageProcessingStatusEnum.Open && !(this.Receivers?.Any() ?? false) && IsNote == false)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_AtLeastOneReceiverRequired) }.ToString());
			}

			if (IsNote == true && CCReceivers?.Any() == true)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_CCReceiverNotAllowedForNote) }.ToString());
			}

			// A time with no date cannot be placed and is rejected.
			if (TimePlannedAt.HasValue && !DatePlannedAt.HasValue)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_MessagePlannedDateIsIncomplete) }.ToString());
			}

			// A date with no time passes only when its calendar day equals today's UTC day; the
			// value's DateTimeKind is ignored.
			if (DatePlannedAt.HasValue && !TimePlannedAt.HasValue && DatePlannedAt.Value.Date != DateTime.UtcNow.Date)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_MessagePlannedDateIsIncomplete) }.ToString());
			}

			// A null Receivers list never compares as greater than 1, so only two or more
			// receivers combined with a deployment fail.
			if (this.Receivers?.Count() > 1 && this.SimulationMessageDeployment != null)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_StorybookMessageCanOnlyHaveOneReceiver) }.ToString());
			}
		}
	}
}
