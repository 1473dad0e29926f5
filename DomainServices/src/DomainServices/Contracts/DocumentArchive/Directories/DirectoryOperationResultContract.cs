namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Kontrakt s informacemi o složce, která byla vytvořena při requestu vytvoření složky.
/// Bude návratovou hodnotou pro rekviest vytvoření složky. 
/// </summary>
public class DirectoryOperationResultContract
{
    /// <summary>
    /// Cesta ke složce, která byla vytvořena
    /// </summary>
    public string? CreatedDirectoryPath { get; set; }

    /// <summary>
    /// Název složky
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Cesta nadřazené složky ve které je vytvářena
    /// </summary>
    public string? ParentDirectoryPath { get; set; }
}
