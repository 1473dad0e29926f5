/*
 * Adds skipped, added and updated counts to the shared operation result, and InputCount can only
 * be set inside its assembly.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.CmdxImport;

public class ImportCmdxFileResultContract : OperationResultContract
{
    public int Skipped { get; set; }
    public int Added { get; set; }
    public int Updated { get; set; }
    public int InputCount { get; internal set; }
}
