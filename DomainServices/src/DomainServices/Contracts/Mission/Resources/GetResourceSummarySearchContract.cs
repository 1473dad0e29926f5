/*
 * Search input for the resource summaries of one mission: a flag to exclude finished resources, an
 * optional list of organogram resource groupings, and a service type.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceSummarySearchContract
{
    public Guid MissionId { get; set; }
    public bool ExcludeFinnished { get; set; } = false;
    /// <summary>
    /// Defaults to null rather than an empty list, so readers must check for null before
    /// enumerating.
    /// </summary>
    public List<GroupedMissionResourceContract> OrganogramResources { get; set; } = null;

    public ResourceServicesEnum ServiceType { get; set; }
}
