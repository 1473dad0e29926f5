/*
 * Holds a blocked file extension with an optional id.
 */
namespace DomainServices.Contracts.Administration.BlockedFileExtensions;

public class BlockedFileExtensionContract
{
    public Guid? Id { get; set; }
    public string Extension { get; set; }

    public BlockedFileExtensionContract()
    {
    }

    public BlockedFileExtensionContract(Guid? id, string extension)
    {
        Id = id;
        // Removes every dot and then trims, so " .exe " becomes "exe" and "tar.gz" becomes
        // "targz". The extension must not be null.
        Extension = extension.Replace(".", string.Empty).Trim() ?? string.Empty;
    }
}
