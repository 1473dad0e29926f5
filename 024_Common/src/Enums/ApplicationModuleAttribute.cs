namespace Common.Enums
{
	/// <summary>
	/// Enum definition for possible application modules for database licensing.
	/// Priority in the database is determined by the order of the implicit values from top to bottom.
	/// LEAVE ALREADY ASSIGNED VALUES AND ORDER AS IS (they are on the Sap side conditions). Add future values at the end or separate them by more than 10.
	/// </summary>
	public enum ApplicationModuleEnum
	{
		/// <summary>
		/// Has none of the given modules assigned.
		/// </summary>
		Other = 1,

		/// <summary>
		/// Object management module that is not being used in this project but licensing-wise is best fitting (since this van have any missions in it).
		/// </summary>
		ObjectManagement = 2,

		/// <summary>
		/// Is not logged by logger and does not relate to any application module.
		/// </summary>
		NotLogged = 3,
	}

	/// <summary>
	/// Priority for ApplicationModuleEnum.
	/// </summary>
#pragma warning disable SA1602 // Comment at enum item
	public enum ApplicationModuleAttributePriorityEnum
	{
		Normal = 1,

		/// <summary>
		/// A more important modules are always on top, even if they already appeared somewhere in the current module
		/// </summary>
		High = 2,
	}
#pragma warning restore SA1602 // Comment at enum item
}
