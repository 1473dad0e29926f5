/*
 * Builds two complete trees: one for choosing what to export, one for database reset.
 */
using DomainServices.Contracts.Administration.CxdfExport;

namespace DomainServices.Interfaces.Administration.CxdfExport;

public interface ICxdfExportTreeService
{
    Task<CxdfExportTreeContract> GetExportTree();

    Task<CxdfExportTreeContract> GetResetDbTree();
}
