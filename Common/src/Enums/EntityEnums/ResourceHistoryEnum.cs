namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines types of resource lifecycle and operational events tracked in historical records.
	/// Used for audit trails and resource status history tracking.
	/// </summary>
	public enum ResourceHistoryEnum
	{
		/// <summary>
		/// Indicates a new resource has been created in the system.
		/// </summary>
		Create = 1,

		/// <summary>
		/// Indicates a resource has been deleted from the system.
		/// </summary>
		Delete = 2,

		/// <summary>
		/// Indicates record of self-contained breathing apparatus (SCBA) assignment changes.
		/// </summary>
		SCBA = 3,

		/// <summary>
		/// Indicates record of radio channel assignment changes for a resource.
		/// </summary>
		RadioChannel = 4,

		/// <summary>
		/// Indicates record of physically present personnel changes on a resource.
		/// </summary>
		PresentPersonnel = 5,

		/// <summary>
		/// Indicates record of nominal (expected) personnel assignment changes to a resource.
		/// </summary>
		NominalPersonnel = 6,

		/// <summary>
		/// Indicates reporting status update from the dispatcher.
		/// </summary>
		DispatchStatus = 7,

		/// <summary>
		/// Indicates resource's final operational status change.
		/// </summary>
		RealizationStatus = 8,

		/// <summary>
		/// Indicates changes in staging leadership designation for a resource.
		/// </summary>
		IsLeaderStaging = 9,

		/// <summary>
		/// Indicates changes in mission leadership designation for a resource.
		/// </summary>
		IsLeaderMission = 10,

		/// <summary>
		/// Indicates resource has been grouped with other resources.
		/// </summary>
		Grouping = 11,

		/// <summary>
		/// Indicates resource has been removed from a group.
		/// </summary>
		Ungrouping = 12,

		/// <summary>
		/// Indicates changes in group leader designation.
		/// </summary>
		GroupLeader = 13,

		/// <summary>
		/// Indicates changes in resource group leader designation.
		/// </summary>
		ResourceGroupLeader = 14,

		/// <summary>
		/// Indicates changes in sector assignment for a resource.
		/// </summary>
		Sector = 15,

		/// <summary>
		/// Indicates changes in staging area assignment for a resource.
		/// </summary>
		StagingArea = 16,

		/// <summary>
		/// Indicates changes to FMS status.
		/// </summary>
		FMSStatus = 17
	}
}
