using DocumentArchive.Providers.SqlServer.Entities;
using DocumentArchive.Providers.SqlServer.DataAccess.Interfaces;
using DocumentArchive.Providers.SqlServer.Interfaces;
using DocumentArchive.Internals.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace DocumentArchive.Providers.SqlServer.Services;

/// <summary>
/// Represents the naming subservice for the SQL providers.
/// </summary>
internal class DocumentNamingSubservice : ISqlProviderDocumentNamingSubservice
{
    /// <summary>
    /// Provides access to <see cref="FileNode"/> data.
    /// </summary>
    private readonly IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository;
    /// <summary>
    /// Provides access to <see cref="DirectoryNode"/> data.
    /// </summary>
    private readonly IDocumentArchiveEntitiesRepository<DirectoryNode> directoryNodeRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentNamingSubservice"/> class
    /// with the specified parameters.
    /// </summary>
    /// <param name="fileNodeRepository">An object to set the <see cref="fileNodeRepository" /> property value.</param>
    /// <param name="directoryNodeRepository">An object to set the <see cref="directoryNodeRepository" /> property value.</param>
    public DocumentNamingSubservice(
        IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository,
        IDocumentArchiveEntitiesRepository<DirectoryNode> directoryNodeRepository)
    {
        this.fileNodeRepository = fileNodeRepository;
        this.directoryNodeRepository = directoryNodeRepository;
    }

    /// <inheritdoc/> 
    public async Task<string> GetDirectoryNameAfterDuplicateCheck(Guid? parentDirectoryId, Guid? directoryToNameId, string directoryName)
    {
        if (directoryName is null)
        {
            throw new ArgumentNullException(nameof(directoryName));
        }

        // A null parent id selects the root level, because the query compares against the same
        // nullable value.
        string uniqueName = directoryName;

        // The item being renamed is excluded from the taken names, so renaming an item to its own
        // current name keeps that name unchanged.
        List<string> takenItemNames = await directoryNodeRepository
            .GetMany(d =>
                d.ParentDirectoryNodeId == parentDirectoryId
                && d.Id != directoryToNameId)
            .Select(d => d.Name)
            .ToListAsync();

        return GetUniqueName(uniqueName, takenItemNames);
    }
    /// <inheritdoc/> 
    public async Task<string> GetFilenameAfterDuplicateCheck(Guid? parentDirectoryId, Guid? fileToNameId, string filename)
    {
        if (filename is null)
        {
            throw new ArgumentNullException(nameof(filename));
        }

        string uniqueName = filename;
        
        List<string> takenItemNames = await fileNodeRepository
            .GetMany(f =>
                    f.ParentDirectoryNodeId == parentDirectoryId
                    && f.Id != fileToNameId)
            .Select(f => f.Name)
            .ToListAsync();

        return GetUniqueName(uniqueName, takenItemNames);
    }
    /// <summary>
    /// Provides a name that is unique with respect to the <paramref name="takenItemNames"/> list.
    /// </summary>
    /// <param name="newItemName">New item name.</param>
    /// <param name="takenItemNames">An enumerable of existing item names.</param>
    /// <returns>The provided name if it is unique or a modified name otherwise.</returns>
    private static string GetUniqueName(
        string newItemName,
        List<string> takenItemNames)
    {
        string nameProposal = newItemName;
        string baseName = newItemName;

        // Numbering starts at 2, so the first duplicate of "A" becomes "A (2)".
        int copyCount = 2;

        // Names are compared without regard to case, so "Report" collides with "report". The loop
        // always ends, because each pass tries a new suffix.
        while (takenItemNames.Any(n => n.Equals(nameProposal, StringComparison.OrdinalIgnoreCase)))
        {
            // Suffixes are added to the original name and are never stacked. For example, with "A"
            // and "A (2)" taken, the result is "A (3)" rather than "A (2) (2)".
            nameProposal = $"{baseName} ({copyCount++})";
        }

        return nameProposal;
    }
}
