/*
 * Not-found error for a file, whose message names the file id and, with the second constructor,
 * also its parent directory path.
 */
namespace DocumentArchive.Abstractions.Exceptions;

public class DocumentArchiveFileNotFoundException : DocumentArchiveNotFoundException
{
	public DocumentArchiveFileNotFoundException(Guid fileId)
		: base("File not found: '" + fileId + "'")
	{
	}

	public DocumentArchiveFileNotFoundException(Guid fileId, string parentDirectoryPath)
		: base("File not found: '" + fileId + "'; Parent directory path: " + parentDirectoryPath)
	{
	}
}
