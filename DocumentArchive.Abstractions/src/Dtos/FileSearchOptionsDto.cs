/*
 * Options passed to SearchFiles, holding only the name to search for.
 */
namespace DocumentArchive.Abstractions.Dtos;

public class FileSearchOptionsDto
{
	public string? SearchName { get; set; }
}
