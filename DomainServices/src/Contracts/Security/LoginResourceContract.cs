/*
 * Login-time resource entry that adds optional department and resource type ids.
 */
using DomainServices.Contracts.Common;

namespace Contracts.Security;

public class LoginResourceContract : BaseEntityContract
{
    public Guid? DepartmentId { get; set; }
    public Guid? ResourceTypeId { get; set; }
}
