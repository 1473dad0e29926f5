/*
 * Holds the identity, name, abbreviation and mission sharing duration shared by department
 * contracts.
 */
using Common.Interfaces;

namespace DomainServices.Contracts.Administration.Roles;

public class BaseDepartmentContract
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? Abbreviation { get; set; }
    public double MissionSharingDuration { get; set; }
}
