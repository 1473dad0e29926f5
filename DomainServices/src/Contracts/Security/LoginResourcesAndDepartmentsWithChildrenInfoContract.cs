/*
 * Extends the login department data with resource types, resources and resource roles, each a
 * sequence of the login entry contracts.
 */
namespace Contracts.Security;

using DomainServices.Contracts.Security;

public class LoginResourcesAndDepartmentsWithChildrenInfoContract : LoginDepartmentsWithChildrenInfoContract
{
    public IEnumerable<LoginResourceTypeContract> ResourceTypes { get; set; }
    public IEnumerable<LoginResourceContract> Resources { get; set; }
    public IEnumerable<LoginResourceRoleContract> ResourceRoles { get; set; }
}
