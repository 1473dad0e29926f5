/*
 * Identifies one mission equipment resource link by id; used in the resource list of the add or
 * edit equipment input.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Common;

namespace Contracts.Mission.MissionEquipment;

public class EditMissionEquipmentResource
{
    public Guid MissionEquipmentResourceId { get; set; }
}
