/*
 * One row of a mission's active CRM roles: the role, its optional department station and the user
 * holding it. Readiness is an enum image, followed by open and in-progress task counts, presence,
 * a substitution role and the expected return date.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Crm;

public class CrmMissionActiveRoleContract
{
    public string RoleName { get; set; }
    public Guid RoleId { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public string? DepartmentStation { get; set; }
    public string User { get; set; }
    public Guid UserId { get; set; }
    public EnumImageContract<ReadinessTypeEnum> Readiness { get; set; }
    public int OpenTasksCount { get; set; }
    public int InProgressTasksCount { get; set; }
    public bool IsPresent { get; set; }
    public Guid? SubstitutionRoleId { get; set; }
    public DateTime? ExpectedReturnDate { get; set; }
}
