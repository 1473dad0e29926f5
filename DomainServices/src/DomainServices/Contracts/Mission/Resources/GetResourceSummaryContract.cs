/*
 * Pairs one resource mission status with a list of integer values for resource types.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceSummaryContract
{
    public ResourceMissionStatusResourceContract ResourceMissionStatus { get; set; }
    public List<int> ResourceTypesValues { get; set; }
}
