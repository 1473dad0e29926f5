using Common.Attributes.Validation;
using DomainModel.Entitites;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.DocumentArchive.Files;

/// <summary>
/// Kontrakt pro přidání více souborů v jednom requestu
/// </summary>
public class UploadMultipleFilesContract
{
    /// <summary>
    /// Cílová složka pro všechny soubory
    /// </summary>
    public string? ParentDirectoryPath { get; set; }

    /// <summary>
    /// Seznam souborů k nahrání
    /// </summary>
    [TranslatedRequired]
    public IEnumerable<IFormFile> Files { get; set; } = null!;

    /// <summary>
    /// zda se jedná o složku mise
    /// </summary>
    public Guid? MissionId { get; set; }
}
