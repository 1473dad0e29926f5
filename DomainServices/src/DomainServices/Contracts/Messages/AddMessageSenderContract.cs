/*
 * Describes a message sender named by role, mission resource, organogram area or free text. ToDto
 * copies these four fields into an AddMessageSenderDto.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using DomainServices.Dto.Messages.Process;

namespace DomainServices.Contracts.Messages
{
	public class AddMessageSenderContract : IValidatableObject
	{
		public Guid? RoleId { get; set; }
		public Guid? MissionResourceId { get; set; }
		public Guid? OrganogramAreaId { get; set; }
		public string Text { get; set; }

		public AddMessageSenderDto ToDto()
		{
			var addMessageSenderDto = new AddMessageSenderDto
			{
				RoleId = RoleId,
				OrganogramAreaId = OrganogramAreaId,
				MissionResourceId = MissionResourceId,
				Text = Text
			};

			return addMessageSenderDto;
		}

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			var definedSenderTypes = new List<bool>
			{
				RoleId.HasValue,
				MissionResourceId.HasValue,
				OrganogramAreaId.HasValue,
				!string.IsNullOrWhiteSpace(Text)
			};

			var definedSenderTypesCount = definedSenderTypes.Count(p => p);

			// Exactly one identifier is allowed. RoleId plus Text counts 2 and fails, none set
			// counts 0 and fails, and whitespace-only Text does not count.
			if (definedSenderTypesCount != 1)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_InvalidSender) }.ToString());
			}
		}
	}
}
