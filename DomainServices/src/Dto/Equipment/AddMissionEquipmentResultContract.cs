/*
 * Plain result holder: two identifiers and a list of resource-derived equipment entries, with no
 * behaviour.
 */
using DomainServices.Dto.Mission.Resources;

namespace Dto.Equipment
{
    public class AddMissionEquipmentResultContract
    {
        public Guid Id { get; set; }
        public Guid EquipmentId { get; set; }

        public List<MissionRelatedEquipmentFromResourcesDto> FromResources { get; set; }
    }
}
