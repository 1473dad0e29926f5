/*
 * Identifies which mission or mission resource FMS rows are requested for, with a multi-mission
 * flag.
 */
namespace DomainServices.Contracts.Mission.Resources;

public class GetResourcesFMSSearchContract
{
    public Guid? MissionId { get; set; }

    public Guid? MissionResourceId { get; set; }
    
    public bool IsMultiMission { get; set; }
}
