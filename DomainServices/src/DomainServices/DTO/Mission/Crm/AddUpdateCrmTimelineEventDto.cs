/*
 * Carries a timeline event for a mission with its task ids; TaskIds starts empty and EventOrder is
 * a public field, not a property, defaulting to -1.
 */
namespace DomainServices.Dto.Mission.Crm
{
    public class AddUpdateCrmTimelineEventDto
    {
        public Guid? Id { get; set; }

        public Guid MissionId { get; set; }

        public string? Name { get; set; }

        public string? Description { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public List<Guid> TaskIds { get; set; } = new();

        public int EventOrder = -1;
    }
}
