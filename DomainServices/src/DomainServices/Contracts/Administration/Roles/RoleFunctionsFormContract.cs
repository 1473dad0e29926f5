/*
 * Holds a role's kind flags together with its function values keyed by name, for display in the
 * role form.
 */
using Common.Roles;

namespace DomainServices.Contracts.Administration.Roles;

public class RoleFunctionsFormContract
{
    public bool ExternalUserViaBraneMex { get; set; }
    public bool ExternalRole { get; set; }
    public bool ExternalUserViaEmailRole { get; set; }

    public bool InternalRole { get; set; }
    public bool IsResourceRole { get; set; }
    public bool DorbevexRole { get; set; }

    public Dictionary<string, FunctionValue> Values { get; set; }
}
