namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Contrakt pro složky, u kterých je potřeba získat umístění a zda jsou konkrétní složky načteny na mapě
/// </summary>
public class DirectoryLocationContract
{
    /// <summary>
    /// Umístění složky (cesta od kořenu do rodičovské složky)
    /// </summary>
    public string? DirectoryPath { get; set; }

    /// <summary>
    /// Zda je složka zobrazena na mapě
    /// </summary>
    public bool ShowForMap { get; set; }
}
