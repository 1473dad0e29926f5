/*
 * Receiver picked for a simulation: an id and name plus optional mission resource, organogram area
 * and role links, any of which may be null.
 */
using System;

namespace DomainServices.Contracts.Simulation;

public class SelectedReceiverSimulationContract
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public Guid? MissionResourceId { get; set; }
    public Guid? OrganogramAreaId { get; set; }
    public Guid? RoleId { get; set; }
}
