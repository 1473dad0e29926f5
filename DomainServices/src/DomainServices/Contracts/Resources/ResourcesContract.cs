/*
 * Holds the resources grid payload: row lists for four mission-status buckets, the Sector and
 * Staging combo lists, and per-bucket personnel summary strings. Service is not set by
 * ResourceGridContractHelper.Get.
 */
using DomainServices.Contracts.Resources.Grid;

namespace DomainServices.Contracts.Resources;
public class ResourcesContract
{
    public List<ResourceGridContract> ResourcesAvailable { get; set; }
    public List<ResourceGridContract> ResourcesStaging { get; set; }
    public List<ResourceGridContract> ResourcesMission { get; set; }
    public List<ResourceGridContract> ResourcesFinished { get; set; }
    public List<ResourceOrganogramGridContract> Sectors { get; set; }
    public List<ResourceOrganogramGridContract> Stagings { get; set; }
    public string? AvailableStaff { get; set; }
    public string? MissionStaff { get; set; }
    public string? StagingStaff { get; set; }
    public string? FinishedStaff { get; set; }
    public string? Service { get; set; }
}
