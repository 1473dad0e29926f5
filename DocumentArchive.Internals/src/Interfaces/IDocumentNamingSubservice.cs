namespace DocumentArchive.Internals.Interfaces;

/// <summary>
/// Document naming subservice.
/// </summary>
public interface IDocumentNamingSubservice
{
    /// <summary>
    /// Gets a unique directory name in specified directory.
    /// </summary>
    /// <param name="parentDirectoryId">Parent directory ID in which the new directory will be placed. If the value is set to null it will be placed in the root directory.</param>
    /// <param name="directoryToNameId">Directory ID for which the search will be excluded. This parameter is used for rename option.</param>
    /// <param name="directoryName">Directory name which is used as a base for duplicate check.</param>
    /// <returns>Directory name with duplicate identifier.</returns>
    public Task<string> GetDirectoryNameAfterDuplicateCheck(Guid? parentDirectoryId, Guid? directoryToNameId, string directoryName);

    /// <summary>
    /// Gets a unique file name in specified directory.
    /// </summary>
    /// <param name="parentDirectoryId">Parent directory ID in which the file will be placed. If the value is set to null it will be placed in the root directory.</param>
    /// <param name="fileToNameId">File ID for which the search will be excluded. This parameter is used for rename option.</param>
    /// <param name="filename">File name which is used as a base for duplicate check.</param>
    /// <returns>Filename with duplicate identifier.</returns>
    public Task<string> GetFilenameAfterDuplicateCheck(Guid? parentDirectoryId, Guid? fileToNameId, string filename);
}
