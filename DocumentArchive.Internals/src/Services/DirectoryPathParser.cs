/*
 * Maps a directory path string to a directory ID, returning null for null or empty input and
 * otherwise requiring the whole string to be a GUID.
 */
using DocumentArchive.Internals.Interfaces;

namespace DocumentArchive.Internals.Services;

/// <inheritdoc cref="IDirectoryPathParser" />
public class DirectoryPathParser
      : IDirectoryPathParser
{
    /// <inheritdoc />
    public Guid? Parse(string directoryPath)
    {
        Guid? directoryId = null;

        // Only attempt to parse if the directoryPath has value.
        if (!string.IsNullOrEmpty(directoryPath))
        {
            if (!Guid.TryParse(directoryPath, out Guid parsedDirectoryId))
            {
                // Whitespace-only text is not skipped above, so it lands here.
                throw new ArgumentException("Provided directory path is not valid.", nameof(directoryPath));
            }

            directoryId = parsedDirectoryId;
        }

        return directoryId;
    }
}
