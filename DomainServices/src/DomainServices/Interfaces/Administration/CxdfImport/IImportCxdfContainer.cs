using Common.Enums;
using DomainModel.ChangeEvents;
using DomainServices.Dto;

namespace DomainServices.Interfaces.Administration.CxdfImport;

/// <summary>
/// Defines a container for handling CXDF import data.
/// </summary>
public interface IImportCxdfContainer
{
    /// <summary>
    /// Asynchronously sets the data to be imported into the system.
    /// </summary>
    /// <param name="loadCmdxFileContract">The contract used for loading the CMDX file for import.</param>
    /// <param name="reactionIfErrorEnum">The <see cref="ReactionIfErrorEnum"/> if already exist</param>
    Task SetDataToImport(CxdfDto loadCmdxFileContract, ReactionIfErrorEnum? reactionIfErrorEnum);

    /// <summary>
    /// Stores the latest import status so it can be read back while the import runs.
    /// </summary>
    Task SetImportStatus(ImportStatusChangedEvent importStatus);

    (CxdfDto data, ReactionIfErrorEnum? reactionIfError) GetDataToImport();

    /// <summary>
    /// Returns the last status passed to SetImportStatus.
    /// </summary>
    ImportStatusChangedEvent GetImportStatus();
}
