namespace DocumentArchive.Internals.Interfaces;

/// <summary>
/// Parses a directory path into a directory ID.
/// </summary>
public interface IDirectoryPathParser
{
    /// <summary>
    /// Parses a directory path into a directory ID.
    /// </summary>
    Guid? Parse(string directoryPath);
}
