using Common;
using Common.Enums;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.CxdfImport;

namespace DomainServices.Interfaces.Administration.CxdfImport;

/// <summary>
/// Defines a service for import CXDF file
/// </summary>
public interface ICxdfImportService
{
    /// <summary>
    /// Imports the chosen sections; ifExist decides how existing records are handled, and userId
    /// identifies the user who started the import.
    /// </summary>
    Task<ImportCxdfFileResultContract> Import(List<CxdfExportSection> exportedSections, ReactionIfErrorEnum ifExist, Guid? userId);

    /// <summary>
    /// Finish import and reset reset application
    /// </summary>
    Task FinishImport(ImportStatusResultEnum importStatusResult, List<TranslatedClientMessage> translatedClientMessages, Guid? userId);
}
