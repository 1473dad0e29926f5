using DocumentArchive.Abstractions;

namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Kontrakt požadavku na složku s informacemi o misi
/// </summary>
public class MissionDirectoryContract
{
    /// <summary>
    /// DirectoryPath může být null pokud není mise složka, jinak musí být null.
    /// Pokud je null, tak chceme vypsat obsah složky. Pokud není tak chceme vypsat obsah podsložky. od root složky misí
    /// </summary>
    public string? DirectoryPath { get; set; } = null;

    /// <summary>
    /// Required in practice, since it is a non-nullable Guid; an omitted value arrives as
    /// Guid.Empty.
    /// </summary>
    public Guid MissionId { get; set; }

    /// <summary>
    /// Selects which content type of the mission folder is requested for the map.
    /// </summary>
    public DocumentArchiveConstantsContentTypes MapContentType { get; set; }
}
