namespace DocumentArchive.Abstractions;

/// <summary>
/// Filter passed to ListMissionDirectory to pick which kinds of files are listed.
/// </summary>
public enum DocumentArchiveConstantsContentTypes
{
	All = 0,//all available documents/photos/videos
	Photo = 1,//only photo files
	Video = 2,//only video files
	Files = 3,//only the files bound to the mission, without directory information
	MapNone = 4,//no map content
}
