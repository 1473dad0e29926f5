/*
 * Input for adding or editing mission equipment: requested and supplied decimal amounts, with
 * linked resource entries defaulting to an empty list.
 */
namespace Contracts.Mission.MissionEquipment;

using DomainServices.Contracts.Common;

public class AddEditMissionEquipmentContract
{
    public Guid EquipmentId { get; set; }
    public decimal Requested { get; set; }
    public decimal Supplied { get; set; }
    public List<EditMissionEquipmentResource> MissionEquipmentResources { get; set; } = [];
}
