/*
 * Assigns a role and department to a shift definition; RoleName and Info default to empty strings
 * rather than null.
 */
namespace DomainServices.Dto.Mission.Crm
{
    public class CrmShiftScheduleEntryDto
    {
        public Guid? Id { get; set; }

        public Guid CrmShiftDefinitionId { get; set; }

        public Guid RoleId { get; set; }

        public Guid DepartmentId { get; set; }

        public string RoleName { get; set; } = "";

        public string Info { get; set; } = "";
    }
}
