using Common.Attributes.Validation;
using DomainModel.Entitites;
using DomainServices.Contracts.DocumentArchive.Directories;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Contracts.DocumentArchive.Download;

/// <summary>
/// Contrakt pro stáhnutí vybraných souborů/adresáříů
/// </summary>
public class DownloadSelectedContract
{
    /// <summary>
    /// Cílová složka z které se budou stahovat.
    /// </summary>
    public string? DirectoryPath { get; set; }

    /// <summary>
    /// Required, but an empty sequence still passes; together with SelectedFiles it names
    /// everything to be downloaded from DirectoryPath.
    /// </summary>
    [TranslatedRequired]
    public IEnumerable<DirectoryLocationContract> SelectedDirectories { get; set; } = null!;

    /// <summary>
    /// Files picked for download alongside SelectedDirectories; bound as a required sequence like
    /// the directories.
    /// </summary>
    [TranslatedRequired]
    public IEnumerable<FileLocationContract> SelectedFiles { get; set; } = null!;
}
