/*
 * Describes one forward target by role, department, receiver group or free text, plus an
 * IsExternalRole flag.
 */
using System.ComponentModel.DataAnnotations;
using Common;

namespace DomainServices.Contracts.Messages
{
	public class ForwardMessageReceiverContract : IValidatableObject
	{
		public Guid? RoleId { get; set; }
		public Guid? DepartmentId { get; set; }
		public Guid? ReceiverGroupId { get; set; }
		public string Text { get; set; }
		public bool IsExternalRole { get; set; }

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			var definedReceiverTypes = new List<bool>
			{
				RoleId.HasValue,
				DepartmentId.HasValue,
				ReceiverGroupId.HasValue,
				!string.IsNullOrWhiteSpace(Text)
			};

			// Only a target with nothing set fails. IsExternalRole is not counted, and
			// whitespace-only Text counts as empty.
			var definedReceiverTypesCount = definedReceiverTypes.Count(p => p);
			if (definedReceiverTypesCount < 1)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_InvalidReceiver) }.ToString());
			}
		}
	}
}
