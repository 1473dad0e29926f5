/*
 * Role configurations keyed by guid, with a refresh that notifies clients unless notifyClients is
 * false.
 */
using DomainServices.Contracts.Security;

namespace DomainServices.Security.Roles;

public interface IRoleConfigurationManager
{
    Task<IDictionary<Guid, RoleConfigurationContract>> GetRoleConfigurations();
    Task RefreshRoleConfigurations(bool notifyClients = true);
}
