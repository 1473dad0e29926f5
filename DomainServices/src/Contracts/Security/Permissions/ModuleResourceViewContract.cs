/*
 * Read, delete, write and print rights for one module, plus an object management manager flag that
 * only code in this assembly can set.
 */
using Common.Enums.EntityEnums;

namespace Contracts.Security.Permissions;

using global::Common.Enums.EntityEnums;

public class ModuleResourceViewContract
{
    public bool CanRead { get; set; }
    public bool CanDelete { get; set; }
    public bool CanWrite { get; set; }
    public bool CanPrint { get; set; }

    public ModulesEnum Module { get; set; }

    public bool IsObjectManagementManager { get; internal set; }
}
