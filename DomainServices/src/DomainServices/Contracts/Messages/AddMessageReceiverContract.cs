/*
 * Describes one message receiver, which can be identified by role, resource, organogram area,
 * group, department, mission, sender department or free text. ToDto copies all eight fields
 * unchanged.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using DomainServices.Dto.Messages;

namespace DomainServices.Contracts.Messages
{
	public class AddMessageReceiverContract : IValidatableObject
	{
		public Guid? RoleId { get; set; }
		public Guid? MissionResourceId { get; set; }
		public Guid? OrganogramAreaId { get; set; }
		public Guid? ReceiverGroupId { get; set; }
		public Guid? DepartmentId { get; set; }
		public Guid? MissionId { get; set; }
		public string Text { get; set; }
		public Guid? SenderDepartmentId { get; set; }

		public AddMessageReceiverDto ToDto()
		{
			return new AddMessageReceiverDto
			{
				OrganogramAreaId = OrganogramAreaId,
				ReceiverGroupId = ReceiverGroupId,
				RoleId = RoleId,
				MissionResourceId = MissionResourceId,
				DepartmentId = DepartmentId,
				MissionId = MissionId,
				SenderDepartmentId = SenderDepartmentId,
				Text = Text
			};
		}

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			var definedReceiverTypes = new List<bool>
			{
				RoleId.HasValue,
				MissionResourceId.HasValue,
				OrganogramAreaId.HasValue,
				ReceiverGroupId.HasValue,
				DepartmentId.HasValue,
				MissionId.HasValue,
				SenderDepartmentId.HasValue,
				!string.IsNullOrWhiteSpace(Text)
			};

			// Each set field counts once, and whitespace-only Text counts as unset. Only a count
			// of zero fails, so RoleId plus DepartmentId, a count of 2, passes.
			var definedReceiverTypesCount = definedReceiverTypes.Count(p => p);
			if (definedReceiverTypesCount < 1)
			{
				yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = nameof(TranslationSource.MessageForm_InvalidReceiver) }.ToString());
			}
		}
	}
}
