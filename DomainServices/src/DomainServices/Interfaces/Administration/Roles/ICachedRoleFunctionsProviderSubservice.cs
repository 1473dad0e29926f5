using Common.Roles;

namespace DomainServices.Interfaces.Administration.Roles;

/// <summary>
/// Providers role functions from cache.
/// </summary>
internal interface ICachedRoleFunctionsProviderSubservice
{
    /// <summary>
    /// Retrieves functions belonging to given role.
    /// </summary>
    /// <remarks>
    /// First tries to find the functions in internal cache. if not found attempts to load functions from database and update the cache.
    /// </remarks>
    /// <param name="roleId">Id of role to get the functions for.</param>
    ValueTask<RoleFunctionEnum> GetFunctions(Guid? roleId);

    /// <summary>
    /// Refreshes the cache for given role.
    /// </summary>
    /// <remarks>
    /// Queries the database for functions related to this role and updates the cache.
    /// </remarks>
    /// <param name="roleId">Role id to refresh the cache for.</param>
    Task RefreshCache(Guid roleId);
}
