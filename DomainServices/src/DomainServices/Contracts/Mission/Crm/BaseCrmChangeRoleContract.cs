/*
 * Shared fields for CRM role change requests: an optional user and the role.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class BaseCrmChangeRoleContract
{
    public Guid? UserId { get; set; }
    public Guid RoleId { get; set; }
}
