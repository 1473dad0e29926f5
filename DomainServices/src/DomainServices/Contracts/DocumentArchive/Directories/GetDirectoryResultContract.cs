using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Kontrakt pro výsledek získaní metadat složky a metadat jejích obssahů.
/// </summary>
public class GetDirectoryResultContract
{
    /// <summary>
    /// Relativní umístění složky
    /// </summary>
    public string? DirectoryPath { get; set; }

    /// <summary>
    /// Relativní umístění nadřazené složky
    /// </summary>
    public string? ParentDirectoryPath { get; set; }

    /// <summary>
    /// Vlastník souboru 
    /// </summary>
    public Guid? MainDepartmentId { get; set; }

    /// <summary>
    /// Název složky 
    /// </summary>
    public string? DirectoryName { get; set; }
    
    /// <summary>
    /// Zda je složka jen pro čtení
    /// </summary>
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Zda je složka zobrazena na mapě
    /// </summary>
    public bool UseOnMap { get; set; }

    /// <summary>
    /// Metadata o souborech v této složce
    /// </summary>
    public IEnumerable<GetFileMetadataResultContract> Files { get; set; }

    /// <summary>
    /// Metadata o složkách sloužící k zobrazení seznamu podsložek u webové apikace
    /// </summary>
    public IEnumerable<GetDirectoryMetadataResultContract> Directories { get; set; }

    /// <summary>
    /// Datum založení složky
    /// </summary>
    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Datum poslední úpravy.
    /// U složky se bere jako poslední datum změny poslední soubor nebo složka uvnitř složky
    /// </summary>
    public DateTime DateModified { get; set; }

    /// <summary>
    /// Files and Directories start as empty lists so an empty folder serialises as empty arrays
    /// rather than null; the dates and flags stay at their defaults until the caller fills them.
    /// </summary>
    public GetDirectoryResultContract()
    {
        Files = new List<GetFileMetadataResultContract>();
        Directories = new List<GetDirectoryMetadataResultContract>();
    }
}
