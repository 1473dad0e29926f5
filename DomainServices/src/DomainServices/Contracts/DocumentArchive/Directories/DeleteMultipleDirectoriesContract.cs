using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Contrakt pro smazání více složek
/// </summary>
public class DeleteMultipleDirectoriesContract
{
    /// <summary>
    /// Složky ke smazání
    /// </summary>
    [TranslatedRequired]
    public IEnumerable<DirectoryLocationContract> DirectoryLocations { get; set; } = null!;
}
