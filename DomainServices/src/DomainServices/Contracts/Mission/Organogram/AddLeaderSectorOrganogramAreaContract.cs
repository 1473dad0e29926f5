/*
 * Holds the mission id plus optional parent item and item ids for adding a leader sector area.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class AddLeaderSectorOrganogramAreaContract
    {
        public Guid MissionId { get; set; } 
        public Guid? ParentItemId { get; set; } 
        public Guid? Id { get; set; } 
    }
}
