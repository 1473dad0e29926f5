using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Administration.CsvImport;

/// <summary>
/// Service for CsvImportContainer.
/// </summary>
public interface ICsvImportContainer
{
    /// <summary>
    /// Sets ImportStatusChangedEvent.
    /// </summary>
    Task SetImportStatus(ImportStatusChangedEvent importStatus);

    /// <summary>
    /// Gets ImportStatusChangedEvent.
    /// </summary>
    ImportStatusChangedEvent GetImportStatus();
}
