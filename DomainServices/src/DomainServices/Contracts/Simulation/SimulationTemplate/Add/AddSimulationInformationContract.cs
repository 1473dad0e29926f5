/*
 * Input for adding an information item to a simulation template. It carries display options, an
 * optional date and date-validation results already confirmed. Validate checks only that the
 * information text is present.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Add;

public class AddSimulationInformationContract : IValidatableObject
{
	public EnumContract<SimulationItemColorEnum> Color { get; set; }
	public SimulationMessagePriorityContract Priority { get; set; }
	public SimulationMessageTypeContract MessageType { get; set; }
	public bool ShowInTimeline { get; set; }
	public string ChangeRequest { get; set; }
	public string Comment { get; set; }
	public DateTime? InformationDateTime { get; set; }
	public string Information { get; set; }

	public Guid SimulationTemplateId { get; set; }

	public List<ValidateSimulationInformationDateResultContract> ConfirmedValidationResults { get; set; }

	public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
	{
		// Null or empty text yields one error, whose message comes from a translation key made of
		// the class name plus _InformationRequired. Text made only of whitespace passes this
		// check.
		if (string.IsNullOrEmpty(Information))
		{
			ValidationErrorTranslation translation = new()
				{ TranslationKey = nameof(AddSimulationInformationContract) + "_InformationRequired" };
			yield return new ValidationResult(translation.ToString());
		}
	}
}
