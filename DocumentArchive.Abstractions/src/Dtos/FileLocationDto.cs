/*
 * Identifies a file by its id and an optional parent directory path, both fixed once constructed.
 */
namespace DocumentArchive.Abstractions.Dtos;

public class FileLocationDto
{
	public Guid FileId { get; }

	public string? ParentDirectoryPath { get; }

	/// <summary>
	/// ParentDirectoryPath stays null with this constructor.
	/// </summary>
	public FileLocationDto(Guid fileId)
	{
		FileId = fileId;
	}

	public FileLocationDto(Guid fileId, string parentDirectoryPath)
	{
		FileId = fileId;
		ParentDirectoryPath = parentDirectoryPath;
	}
}
