namespace DocumentArchive.Abstractions.Exceptions;

/// <summary>
/// Thrown when a directory path cannot be resolved; it is also caught by any handler for the
/// not-found base type.
/// </summary>
public class DocumentArchiveDirectoryNotFoundException : DocumentArchiveNotFoundException
{
	/// <param name="directoryPath">
	/// Relative to storage root directory.
	/// Path delimiter must be slash, otherwise underlying storage implementation exception may thrown.
	/// </param>
	public DocumentArchiveDirectoryNotFoundException(string directoryPath)
	    : base("Directory not found: '" + directoryPath + "'") { }
}
