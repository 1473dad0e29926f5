/*
 * Describes a shift within a schedule; Name defaults to "Schicht" and EndDate may stay open as
 * null.
 */
namespace DomainServices.Dto.Mission.Crm
{
    public class CrmShiftDefinitionDto
    {
        public Guid? Id { get; set; }

        public string Name { get; set; } = "Schicht";

        public Guid CrmShiftScheduleId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
