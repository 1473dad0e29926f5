/*
 * Request to set a role's readiness, with an optional user and the role.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Crm;

public class CrmChangeReadinessContract
{
    public Guid? UserId { get; set; }
    public Guid RoleId { get; set; }
    public ReadinessTypeEnum Readiness { get; set; }
}
