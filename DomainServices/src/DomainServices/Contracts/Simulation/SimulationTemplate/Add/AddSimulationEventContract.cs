/*
 * Input for adding an event to a simulation template: template id, colour, priority, message type,
 * time range, description, flags and earlier date check results. Data annotation validation calls
 * Validate, which adds the description rule on top of the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Add;

public class AddSimulationEventContract : IValidatableObject
{
    public Guid SimulationTemplateId { get; set; }
    public EnumContract<SimulationItemColorEnum> Color { get; set; } = null!;
    public SimulationMessagePriorityContract Priority { get; set; } = null!;
    public SimulationMessageTypeContract MessageType { get; set; } = null!;
    public bool ShowInTimeline { get; set; }
    public string? ChangeRequest { get; set; }
    public string? Comment { get; set; }
    public DateTime? StartEventDateTime { get; set; }
    public DateTime? EndEventDateTime { get; set; }
    public string? EventDescription { get; set; }
    public bool IsJoker { get; set; }
    /// <summary>
    /// Earlier date check results sent back with the add request; null when there are none.
    /// </summary>
    public List<ValidateSimulationEventDateResultContract>? ConfirmedValidationResults { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // IsNullOrEmpty rejects null and empty text but lets whitespace-only text through, and the
        // error carries a translation key rather than display text.
        if (string.IsNullOrEmpty(EventDescription))
        {
            ValidationErrorTranslation translation = new()
            {
                TranslationKey = "AddSimulationEventContract_EventDescriptionRequired"
            };
            // The message is the interpolated translation object, so the string form of that
            // object decides what the client receives.
            yield return new ValidationResult($"{translation}");
        }
    }
}
