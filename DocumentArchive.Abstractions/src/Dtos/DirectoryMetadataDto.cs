namespace DocumentArchive.Abstractions.Dtos;

/// <summary>
/// Listing result: one directory with its direct files and subdirectories, which can nest further.
/// </summary>
public class DirectoryMetadataDto
{
	public string? DirectoryPath { get; set; }

	public string? DirectoryName { get; set; }
	
	public string? ParentDirectoryPath { get; set; }

	public Guid? MainDepartmentId { get; set; }
	
	/// <summary>
	/// Marks directories to keep when a listing is called with showForMap set.
	/// </summary>
	public bool UseOnMap { get; set; }

	/// <summary>
	/// List of files in directory
	/// </summary>
	public ICollection<FileMetadataDto> Files { get; }

	/// <summary>
	/// List of directories in directory
	/// </summary>
	public ICollection<DirectoryMetadataDto> Directories { get; }
	
	public DateTime DateCreated { get; set; }

	public DateTime DateModified { get; set; }

	/// <summary>
	/// Both collections are created here and have no setters, so they are never null; callers add
	/// to them.
	/// </summary>
	public DirectoryMetadataDto()
	{
		Files = new List<FileMetadataDto>();
		Directories = new List<DirectoryMetadataDto>();
	}
}
