/*
 * Receives the role-kind flags and chosen functions from the form, and combines them into the
 * single value that is stored on Role.Functions.
 */
using Common.Roles;

namespace DomainServices.Contracts.Administration.Roles;

public class RoleFunctionsInputContract
{
    public bool ExternalRole { get; set; }
    public bool ExternalUserViaEmailRole { get; set; }

    public bool InternalRole { get; set; }
    public bool IsResourceRole { get; set; }
    public bool DorbevexRole { get; set; }

    public RoleFunctionEnum[] SelectedFunctions { get; set; }

    /// <summary>
    /// Builds a RoleFunctions from the selected list and the five flags, then returns their
    /// combined value.
    /// </summary>
    public RoleFunctionEnum AllFunctions()
    {
        var roleFunctions = new RoleFunctions(SelectedFunctions, InternalRole, ExternalRole, ExternalUserViaEmailRole,
            IsResourceRole, DorbevexRole);

        return roleFunctions.AllFunctions;
    }
}
