/*
 * Fixed pixel dimensions, 100 by 100, for generated file thumbnails.
 */
namespace DocumentArchive.Abstractions;

public class DocumentArchiveConstants
{
	public const int FileThumbnailWidth = 100;
	public const int FileThumbnailHeight = 100;
}
