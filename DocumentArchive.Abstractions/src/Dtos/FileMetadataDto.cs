namespace DocumentArchive.Abstractions.Dtos;

/// <summary>
/// File metadata returned by listings, searches and favourites.
/// </summary>
public class FileMetadataDto
{
	/// <summary>
	/// Idinifier
	/// </summary>
	public Guid Id { get; set; }

	/// <summary>
	/// Name of file client wants to save on client's device when he download the file
	/// </summary>
	public string? Name { get; set; }

	/// <summary>
	/// Relative parent location path
	/// </summary>
	public string? DirectoryPath { get; set; }

	/// <summary>
	/// Creation time
	/// </summary>
	public DateTime DateCreated { get; set; }

	/// <summary>
	/// Modification time
	/// </summary>
	public DateTime DateModified { get; set; }
	
	public bool IsFavourite { get; set; }
	
	/// <summary>
	/// Id of user, who created/uploaded file
	/// </summary>
	public Guid CreatedByUserId { get; set; }

	/// <summary>
	/// Name of user, who created/uploaded file
	/// </summary>
	public string? CreatedByUserName { get; set; }

	/// <summary>
	/// Gets file extension without dot.
	/// Example: in file with name "test.jpg" extention is "jpg".
	/// </summary>
	public string? Extension { get; set; }

	public string? MimeType { get; set; }

	/// <summary>
	/// File size in bytes. 
	/// Available only when appropriate archive implementation support it, like <see cref="DocumentArchive.FileSystem"/>
	/// </summary>
	public long SizeBytes { get; set; }
	
	/// <summary>
	/// Category id that IDocumentArchiveFactory.Create uses to pick the storage policy.
	/// </summary>
	public Guid FileCategory { get; set; }

	public Guid? MainDepartmentId { get; set; }

	/// <summary>
	/// Generation progress set through ChangeFileCompletionPercentage.
	/// </summary>
	public int Completed { get; set; }
	
	/// <summary>
	/// Set through SetFileGeneratingEventState.
	/// </summary>
	public bool GeneratingEventsCompleted { get; set; }
	/// <summary>
	/// Set when the file belongs to a mission; IsMissionFile checks this link.
	/// </summary>
	public Guid? MissionId { get; set; }
}
