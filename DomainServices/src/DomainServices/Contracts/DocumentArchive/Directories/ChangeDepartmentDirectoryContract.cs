namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Contrakt pro změnu vlastnících složky
/// </summary>
public class ChangeDepartmentDirectoryContract
{ 
    /// <summary>
    /// Změna složky na soláštní odbor
    /// </summary>
    public Guid? MainDepartmentId { get; set; }

    /// <summary>
    /// Cílová složka která je nastavována.
    /// </summary>
    public string? DirectoryPath { get; set; }
}
