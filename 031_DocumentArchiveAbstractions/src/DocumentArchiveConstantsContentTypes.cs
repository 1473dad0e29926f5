namespace DocumentArchive.Abstractions;

/// <summary>
/// Filter passed to ListMissionDirectory to pick which kinds of files are listed.
/// </summary>
public enum DocumentArchiveConstantsContentTypes
{
	All = 0,//all available documents/photos/videos
	Photo = 1,//only photo files
	Video = 2,//only video files
}
