/*
 * Four head counts of a crew, non-nullable and 0 by default.
 */
namespace DomainServices.Contracts.Mission.Resources;

public class ResourceCrewSizeContract
{
    public int SCBACount { get; set; }
    public int StaffCount { get; set; }
    public int ResourceLeaderCount { get; set; }
    public int GroupLeaderCount { get; set; }
}
