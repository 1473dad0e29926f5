/*
 * Produces names for new or renamed directories and files that do not clash, ignoring case, with
 * their siblings in the same parent directory. Both public methods read sibling names from the
 * metadata services and pass them to one shared suffixing routine.
 */
using DocumentArchive.Providers.HardDrive.Interfaces;
using DocumentArchive.Providers.HardDrive.Models;
using DocumentArchive.Internals.Interfaces;

namespace DocumentArchive.Providers.HardDrive.Services;

internal class DocumentNamingSubservice : IHardDriveProviderDocumentNamingSubservice
{
    private readonly IMetadataFileService<DirectoryNode> metadataDirectoryService;
    private readonly IMetadataFileService<FileNode> metadataFileService;

    public DocumentNamingSubservice(IMetadataFileService<DirectoryNode> metadataDirectoryService,
        IMetadataFileService<FileNode> metadataFileService)
    {
        this.metadataDirectoryService = metadataDirectoryService;
        this.metadataFileService = metadataFileService;
    }

    public Task<string> GetDirectoryNameAfterDuplicateCheck(Guid? parentDirectoryId, Guid? directoryToNameId, string directoryName)
    {
        if (directoryName is null)
            throw new ArgumentNullException(nameof(directoryName));

        // Siblings share the parent id, where null means the top level. The item being renamed is
        // left out, so keeping its own name does not count as a clash.
        var takenDirectoryNames = metadataDirectoryService
            .GetMany(d => d.ParentDirectoryNodeId == parentDirectoryId && d.Id != directoryToNameId)
            .Select(s => s.Name).ToList();
        return Task.FromResult(GetUniqueName(directoryName, takenDirectoryNames));
    }

    public Task<string> GetFilenameAfterDuplicateCheck(Guid? parentDirectoryId, Guid? fileToNameId, string filename)
    {
        if (filename is null)
            throw new ArgumentNullException(nameof(filename));

        var takenFilenames = metadataFileService
            .GetMany(f => f.ParentDirectoryNodeId == parentDirectoryId && f.Id != fileToNameId)
            .Select(f => f.Name).ToList();
        return Task.FromResult(GetUniqueName(filename, takenFilenames));
    }

    /// <summary>
    /// Appends " (n)" to the original name, counting from 2, until no taken name matches ignoring
    /// case: with "Report" and "report (2)" taken, "Report" becomes "Report (3)".
    /// </summary>
    private static string GetUniqueName(string newItemName, List<string> takenItemNames)
    {
        string nameProposal = newItemName, tempName = newItemName;
        var index = 2;

        while (takenItemNames.Any(n => n.Equals(nameProposal, StringComparison.OrdinalIgnoreCase)))
        {
            nameProposal = $"{tempName} ({index++})";
        }

        return nameProposal;
    }
}
