/*
 * Builds a display row for a mission resource from the MissionResource entity, looking up the type
 * name in the given resource types list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceCockpitContract
{
    public Guid? Id { get; set; }
    public Guid? Symbol { get; set; }
    public string Name { get; set; }
    public DateTime? Date { get; set; }
    public string RadioCall { get; set; }
    public string RadioChannel { get; set; }
    public string ResourceType { get; set; }
    public string FavouriteIcon { get; set; }
    public FMSResourceStatusResourceContract Fms { get; set; }

    public ResourceCockpitContract(MissionResource resource, List<ResourceTypeContract> resourceTypes)
    {
        Id = resource.Id;
        Symbol = resource.SymbolId;
        Name = resource.Name;
        // Uses the first non-null value: planned arrival, then the FMS status date, then
        // DateModified; for example, when the helper returns null but an FMS date exists, the FMS
        // date is shown.
        Date = ResourceDateTimeHelper.GetPlannedArrivalDateTime(resource.PlannedArrivalTime)
            ?? resource.InMissionFMSStatusDate
            ?? resource.DateModified;
        RadioCall = resource.RadioCall;
        // Empty string instead of null when no radio channel is attached.
        RadioChannel = resource.RadioChannel?.Name ?? string.Empty;
        // Only organogram area leading resources get the star icon; all others get an empty
        // string.
        FavouriteIcon = resource.IsOrganogramAreaLeadingResource ? "icon-Star" : string.Empty;
        // Null when the resource has no in-mission FMS status.
        Fms = resource.InMissionFMSStatusEnum.HasValue ? new FMSResourceStatusResourceContract(resource.InMissionFMSStatusEnum.Value) : null;
        // Null when the resource or its type id is missing, when resourceTypes is null, or when no
        // entry matches the id.
        ResourceType = resource.Resource?.ResourceTypeId != null ? resourceTypes?.FirstOrDefault(type => type.Id == resource.Resource.ResourceTypeId)?.Type : null;
    }
}
