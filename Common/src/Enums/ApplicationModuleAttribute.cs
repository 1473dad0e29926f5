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

		// The modules below are named by the web host's controllers and filters; Unknown is the
		// filter's fallback for actions without an ApplicationModule attribute.
		Unknown = 0,
		Home = 20,
		Map = 30,
		Security = 40,
		SituationDisplay = 50,
		Sync = 60,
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

		/// <summary>
		/// The priority an ApplicationModule attribute gets when none is given.
		/// </summary>
		Default = Normal,

		/// <summary>
		/// Set on a controller whose actions work on the data of one entity; wins over Default and High.
		/// </summary>
		DataOfEntity = 3,

		/// <summary>
		/// Set on an action open to anonymous callers; wins over every other priority on the same action.
		/// </summary>
		Anonymous = 4,
	}
#pragma warning restore SA1602 // Comment at enum item
}
