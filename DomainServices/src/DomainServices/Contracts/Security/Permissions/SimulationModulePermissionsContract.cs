/*
 * Tags the base simulation rights with the module they apply to.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Security.Permissions;

public class SimulationModulePermissionsContract : SimulationModulePermissionsBaseContract
{
    public ModulesEnum Module { get; set; }
}
