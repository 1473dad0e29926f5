/*
 * Holds a downloadable file's name, MIME type, size in bytes and raw content.
 */
namespace DocumentArchive.Abstractions.Dtos;

public class FileDownloadDto
{
	public string? Name { get; set; }

	public string? MimeType { get; set; }
	
	public long SizeBytes { get; set; }

	public byte[]? Content { get; set; }
}
