/*
 * Base simulation rights, independent of ModulePermissionsContract: read, run, write, delete,
 * import, export, share, and a flag restricting writes to own data.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class SimulationModulePermissionsBaseContract
{
    public bool CanRead { get; set; }

    public bool CanRun { get; set; }

    public bool CanDelete { get; set; }

    public bool CanImport { get; set; }

    public bool CanExport { get; set; }

    public bool CanShare { get; set; }

    public bool CanWrite { get; set; }

    public bool CanWriteOnlyOwnData { get; set; }
}
