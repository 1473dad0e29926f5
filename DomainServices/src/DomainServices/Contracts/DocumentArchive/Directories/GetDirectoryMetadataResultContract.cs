using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Contracts.DocumentArchive.Directories;

/// <summary>
/// Kontrakt s metadaty o složkách pro použití v ResultContractech se soubory a složkami
/// </summary>
public class GetDirectoryMetadataResultContract
{
    /// <summary>
    /// Not filled by the dto constructor, so it stays false unless a caller sets it after
    /// construction.
    /// </summary>
    public bool IsMissionDirectory { get; set; } = false;

    /// <summary>
    /// Copies every metadata field from the dto except IsMissionDirectory; a null dto throws rather
    /// than producing an empty contract.
    /// </summary>
    public GetDirectoryMetadataResultContract(DirectoryMetadataDto dto)
    {
        if (dto is null)
        {
            throw new ArgumentNullException(nameof(dto));
        }

        DirectoryPath = dto.DirectoryPath;
        DirectoryName = dto.DirectoryName;
        ParentDirectoryPath = dto.ParentDirectoryPath;
        MainDepartmentId = dto.MainDepartmentId;
        UseOnMap = dto.UseOnMap;
        DateCreated = dto.DateCreated;
        DateModified = dto.DateModified;
    }

    /// <summary>
    /// Parameterless constructor leaves all values at their defaults, so DateCreated and
    /// DateModified are DateTime.MinValue until set.
    /// </summary>
    public GetDirectoryMetadataResultContract()
    {
    }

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
    /// Nastavení zobrazování na mapě.
    /// Towará podle toho že nadřazená složka, tak i podřazená složky se bude zobrazovat i podřazaná.
    /// Pokud má podřazená vlastní nastavení, tak se použije ono.
    /// </summary>
    public bool UseOnMap { get; set; }

    /// <summary>
    /// Datum úpravy.
    /// U složky se bere jako poslední datum změny poslední soubor nebo složka uvnitř složky
    /// </summary>
    public DateTime DateModified { get; set; }

    /// <summary>
    /// Datum založení
    /// </summary>
    public DateTime DateCreated { get; set; }
}
