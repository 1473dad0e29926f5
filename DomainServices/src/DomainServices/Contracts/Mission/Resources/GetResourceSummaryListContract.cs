/*
 * Holds resource type names next to a list of summaries, each a GetResourceSummaryContract with
 * its status and its type values.
 */
using DomainModel.Entitites;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceSummaryListContract
{
    public List<string> ResourceTypeNames { get; set; }
    public List<GetResourceSummaryContract> ResourceSummaryList { get; set; }
}
