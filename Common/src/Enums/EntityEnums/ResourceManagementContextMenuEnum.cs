namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Identifies which sub-panels are available in the unified ResourceView context menu.
	/// Each flag drives the level-3 panel for the corresponding resource management feature:
	/// dispatch status options (Staging/Mission), multi-resource ungrouping, messages, and FMS status.
	/// </summary>
	public enum ResourceManagementContextMenuEnum
	{
		/// <summary>
		/// Show the dispatch status quick-pick panel (available in both Staging and Mission views).
		/// </summary>
		ShowDispatchStatusList = 0,

		/// <summary>
		/// Show the Ungroup panel for multi-resource selections.
		/// </summary>
		ShowUngroupButton = 1,

		/// <summary>
		/// Show the Messages panel for a single selected resource.
		/// </summary>
		ShowResourceMessages = 2,

		/// <summary>
		/// Show the FMS status quick-pick panel for a single resource (available in both views).
		/// </summary>
		ShowFMSStatusList = 3
	}
}
