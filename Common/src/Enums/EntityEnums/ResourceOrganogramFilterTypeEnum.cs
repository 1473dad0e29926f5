using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Specifies the organizational context in which resources are viewed and filtered across the hierarchical mission structure.
	/// Determines whether resources are shown based on staging area designations, organogram status, or mission assignments.
	/// </summary>
	[GenerateClientEnumAttribute]
	public enum ResourceOrganogramFilterTypeEnum
	{
		/// <summary>
		/// Filters resources based on their designated staging area assignment.
		/// Displays all resources that have been assigned to specific staging zones across the organogram hierarchy,
		/// regardless of their current mission involvement or operational status.
		/// </summary>
		Area = 1,

		/// <summary>
		/// Displays all resources currently registered in the organogram, including active, available, and staged resources.
		/// Provides comprehensive visibility of the current resource composition within the command hierarchy.
		/// </summary>
		All = 2,

		/// <summary>
		/// Notes resources that are not yet included in the organogram structure.
		/// Highlights resources pending organizational assignment or resources not registered in the command hierarchy.
		/// </summary>
		Without = 3,
		Organogram = 4,
		MainAreaAndUndefined = 5,
		Undefined = 6,
		Scalar = 7,
		ExprNone = 8
	}
}
