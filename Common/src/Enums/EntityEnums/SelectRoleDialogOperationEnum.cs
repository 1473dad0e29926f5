using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Indicates the operation context of the SelectRoleDialog.
	/// </summary>
	[GenerateClientEnumAttribute]
	public enum SelectRoleDialogOperationEnum
	{
		/// <summary>
		/// Standard mission open operation.
		/// </summary>
		OpenMission = 1,

		/// <summary>
		/// Reselect roles while already inside a mission.
		/// </summary>
		ReselectRoles = 2,

		/// <summary>
		/// Bulk role selection across multiple missions.
		/// </summary>
		SelectRoleMultiMission = 3,
	}
}
