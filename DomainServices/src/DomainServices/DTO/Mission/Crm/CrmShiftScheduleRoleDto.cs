/*
 * Holds a role's id, name and optional description.
 */
namespace DomainServices.Dto.Mission.Crm
{
    public class CrmShiftScheduleRoleDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }
    }
}
