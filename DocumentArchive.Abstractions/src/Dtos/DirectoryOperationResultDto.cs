/*
 * Carries the path, name and parent path that CreateDirectory and RenameDirectory return.
 */
namespace DocumentArchive.Abstractions.Dtos;

public class DirectoryOperationResultDto
{
	public string? DirectoryPath { get; set; }

	public string? Name { get; set; }

	public string? ParentDirectoryPath { get; set; }

	public DirectoryOperationResultDto() { }
}
