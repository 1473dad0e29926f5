namespace DomainServices.Contracts.Roles;

/// <summary>
/// Requested set of active roles.
/// </summary>
public class ChangeActiveRolesContract
{
    public List<Guid> RolesIds { get; set; }

    /// <summary>
    /// Performs basic check if provided list of roles has more than single role.
    /// </summary>
    public bool IsMultiRole => RolesIds != null && RolesIds.Count > 1;
}
