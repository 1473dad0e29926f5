/*
 * Input to SaveFile: target directory, raw content, name, MIME type, uploading user, and optional
 * mission and department ids.
 */
namespace DocumentArchive.Abstractions.Dtos;

public class SaveFileDto
{
	public Guid Id { get; set; }

	public string? DirectoryPath { get; set; }
	
	public byte[]? Content { get; set; }

	public string? Name { get; set; }

	public string? MimeType { get; set; }
	
	public Guid CreatedByUserId { get; set; }

	public string? CreatedByUserName { get; set; }
	
	public Guid? MissionId { get; set; }
	
	public Guid? MainDepartmentId { get; set; }
}
