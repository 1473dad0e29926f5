using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Kontrakt pro vytvoření nového adresáře v archivu dokumentů
/// </summary>
public class CreateDirectoryContract
{
    /// <summary>
    /// Název nové složky
    /// </summary>
    [TranslatedRequired]
    public string DirectoryName { get; set; } = null!;

    /// <summary>
    /// Cesta k rodičovské složce, pokud není vyplněna, tak vytvoří složku v root složce
    /// </summary>
    public string? ParentDirectoryPath { get; set; }

    /// <summary>
    /// Vlastní cesta pro složku
    /// </summary>
    public string? DirectoryPath { get; set; }

    /// <summary>
    ///  Zda se soubory zobrazují na mapě
    /// </summary>
    public bool UseOnMap { get; set; }

    /// <summary>
    /// Owning department for the new folder; null leaves ownership unset by this contract.
    /// </summary>
    public Guid? MainDepartmentId { get; set; }
}
