/*
 * Reads a CMDX import file described by a contract into a CmdxDto, asynchronously.
 */
using DomainServices.Contracts.Administration.CmdxImport;
using DomainServices.Dto.Administration.Cmdx;

namespace DomainServices.Interfaces.Administration.CmdxImport
{
    public interface ICmdxImportFileLoaderService
    {
        Task<CmdxDto> LoadData(ImportCmdxFileContract loadCmdxFileContract);
    }
}
