using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Kontrakt pro přejmenování adresáře
/// </summary>
public class RenameDirectoryContract
{
    /// <summary>
    /// Nový název složky
    /// </summary>
    [TranslatedRequired]
    public string NewName { get; set; } = null!;

    /// <summary>
    /// Cesta k adresáři ve kterém se aktuálně nacházíme.
    /// -Cesta adresáře od koře uložiště
    /// </summary>
    [TranslatedRequired]
    public string DirectoryPath { get; set; } = null!;

    /// <summary>
    /// Zobrazovat na mapě
    /// </summary>
    [TranslatedRequired]
    public bool UseOnMap { get; set; }
}
