/*
 * Edit input for a template event. It adds joker and timeline flags, a description, a comment,
 * start and end times and confirmed date check results to the base fields. Unlike the add contract
 * it has no Validate, so a missing description is not rejected here.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Edit;

public class EditSimulationItemEventContract : BaseEditSimulationItemContract
{
    public bool IsJoker { get; set; }
    public bool ShowInTimeline { get; set; }
    public string? EventDescription { get; set; }
    public string? Comment { get; set; }
    public DateTime? StartEventDateTime { get; set; }
    public DateTime? EndEventDateTime { get; set; }
    public List<ValidateSimulationEventDateResultContract>? ConfirmedValidationResults { get; set; }
}
