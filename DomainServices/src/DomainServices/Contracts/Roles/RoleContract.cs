/*
 * Plain role data: identifier, name, short description and, when set, a default resource service.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Roles;

public class RoleContract
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string ShortDescription { get; set; }

    public ResourceServicesEnum? DefaultResourceService { get; set; }
}
