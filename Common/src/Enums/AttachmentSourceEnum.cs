using Common.Attributes;

namespace Common.Enums;

/// <summary>
/// Enum containing possible attachment file sources.
/// </summary>
[GenerateClientEnum]
public enum AttachmentSourceEnum
{
	/// <summary>
	/// Source is local drive.
	/// </summary>
	LocalDrive = 0,

	/// <summary>
	/// Source is document archive.
	/// </summary>
	DocumentsArchive = 1,
}
