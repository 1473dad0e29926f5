/*
 * Asynchronously returns role ids for a user entity, with optional department station and resource
 * ids.
 */
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Security.Internal;

public interface ISecurityRolesSubservice
{
    Task<List<Guid>> GetAvailableRolesForUser(User entity, Guid? departmentStationId, Guid? resourceId);
}
