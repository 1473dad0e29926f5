/*
 * Input for adding a message to a simulation template. It carries display options, an event link,
 * transport way, map position, sender and receiver, texts, a responsible role, attached or
 * archived files and confirmed date-validation results. Validate applies the text, type and date
 * rules. It yields each failure separately, so up to three errors can be reported together.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Contracts.Synchronization;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Add;

public class AddSimulationMessageContract : IValidatableObject
{
	public EnumContract<SimulationItemColorEnum> Color { get; set; }
	public SimulationMessagePriorityContract Priority { get; set; }
	public SimulationMessageTypeContract MessageType { get; set; }

	public Guid? MessageSubTypeId { get; set; }

	public bool ShowInTimeline { get; set; }
	public bool Completed { get; set; }

	public Guid? EventId { get; set; }
	public MessageTransportWayEnum? TransportWay { get; set; }
	public string MapAddress { get; set; }
	public double? MapLongitude { get; set; }
	public double? MapLatitude { get; set; }
	public DateTime? MessageDateTime { get; set; }
	public AddMessageReceiverContract Receiver { get; set; }
	public AddMessageSenderContract Sender { get; set; }
	public int Level { get; set; }
	public string ChangeRequest { get; set; }
	public string Headline { get; set; }
	public string Text1 { get; set; }
	public string Text2 { get; set; }
	public string Text3 { get; set; }
	public string Comment { get; set; }
	public Guid? ResponsibleRoleId { get; set; }

	public Guid SimulationTemplateId { get; set; }

	public List<ValidateSimulationMessageDateResultContract> ConfirmedValidationResults { get; set; }

	public IEnumerable<Guid> DocumentArchiveFilesId { get; set; }
	public IEnumerable<IFormFile> Files { get; set; }
	public List<FormFileWithIdSynchronizationContract> FilesForSynchronization { get; set; }

	public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
	{
		// At least one of the three texts must be non-empty. For example, Text1 null, Text2 empty
		// and Text3 set passes.
		if (string.IsNullOrEmpty(Text1) && string.IsNullOrEmpty(Text2) && string.IsNullOrEmpty(Text3))
		{
			// The error text is the ToString of a translation object keyed by the class name plus
			// _TextRequired.
			ValidationErrorTranslation translation = new()
				{ TranslationKey = nameof(AddSimulationMessageContract) + "_TextRequired" };
			yield return new ValidationResult(translation.ToString());
		}

		// A message type is required, reported under the class name plus _MessageTypeRequired.
		if (MessageType is null)
		{
			ValidationErrorTranslation translation = new()
				{ TranslationKey = nameof(AddSimulationMessageContract) + "_MessageTypeRequired" };
			yield return new ValidationResult(translation.ToString());
		}

		// A date is required unless Priority is marked as joker or as not used. A null Priority
		// counts as neither, so a missing date with no priority is an error.
		if (!MessageDateTime.HasValue && Priority?.IsJoker != true && Priority?.NotUsed != true)
		{
			ValidationErrorTranslation translation = new()
				{ TranslationKey = nameof(AddSimulationMessageContract) + "_MessageDateTimeRequired" };
			yield return new ValidationResult(translation.ToString());
		}
	}
}
