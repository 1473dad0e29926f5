/*
 * Describes the file that SaveFile and RenameFile return: its id, name, parent path and extension.
 */
namespace DocumentArchive.Abstractions.Dtos;

public class FileOperationResultDto
{
	public Guid FileId { get; set; }

	public string? Name { get; set; }

	public string? ParentDirectoryPath { get; set; }

	public string? Extension { get; set; }

	public FileOperationResultDto() { }
}
