/*
 * Edit input for a template information item: its text, its date and time, and any confirmed date
 * check results, added to the base edit fields.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Edit;

public class EditSimulationItemInformationContract : BaseEditSimulationItemContract
{
    public string? Information { get; set; }
    public DateTime? InformationDateTime { get; set; }
    public List<ValidateSimulationInformationDateResultContract>? ConfirmedValidationResults { get; set; }
}
