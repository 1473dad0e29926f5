namespace Common.Enums;

/// <summary>
/// Enum containing possible attachment owners types.
/// </summary>
public enum AttachmentOwnerEnum
{
	/// <summary>
	/// Owner is message.
	/// </summary>
	Message = 1,

	/// <summary>
	/// Owner is landmark object task.
	/// </summary>
	LandmarkObjectTask = 2,
}
