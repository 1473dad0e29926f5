/*
 * Supplies a group dialog with resource types, service types and name hints; GroupNameHints is an
 * IEnumerable, so a deferred sequence may be evaluated again on each enumeration.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourceGroupDialogFormContract
{
    public List<ResourceTypeContract> ResourceTypes { get; set; }
    public List<EnumContract<ResourceServicesEnum>> ServiceTypes { get; set; }
    public IEnumerable<ResourceGroupNameHintContract> GroupNameHints { get; set; }
}
