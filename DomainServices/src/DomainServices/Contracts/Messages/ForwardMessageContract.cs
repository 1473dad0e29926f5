/*
 * Asks to forward an existing message within a mission to a set of receivers, with an optional
 * priority and optional synchronization data.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using Common.Extensions;

namespace DomainServices.Contracts.Messages
{
	public class ForwardMessageContract : IValidatableObject
	{
		[TranslatedRequired]
		public Guid? MessageId { get; set; }

		[TranslatedRequired]
		public Guid? MissionId { get; set; }

		[TranslatedRequired]
		public Guid? SelectedRoleId { get; set; }

		/// <summary>
		/// Nullable, and no rule here requires it.
		/// </summary>
		public MessagePriorityEnum? MessagePriority { get; set; }

		[TranslatedRequired]
		public IEnumerable<ForwardMessageReceiverContract> Receivers { get; set; }
		public AssignMessageToMissionSynchronizationContract AssignMessageToMissionSynchronizationData { get; set; }

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			// A null Receivers list and an empty one produce the same single error.
			if (!(this.Receivers?.Any() ?? false))
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_AtLeastOneReceiverRequired) }.ToString());
			}
		}
	}
}
