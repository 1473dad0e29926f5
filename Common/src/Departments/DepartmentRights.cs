namespace Common.Departments
{
	/// <summary>
	/// Enumeration of possible department rights.
	/// </summary>
	public class DepartmentRights
	{
		/// <summary>
		/// Enumeration of possible department rights.
		/// </summary>
		[Flags()]
		public enum EDepartmentRights
		{
			/// <summary>
			/// No rights.
			/// </summary>
			None = 0,

			/// <summary>
			/// Allow special operations.
			/// </summary>
			SpecialOperations = 1,

			/// <summary>
			/// Allow all messages to be sent and viewed. Every user has to be able to view messages of their department. Without this flag user can only see his/her own messages.
			/// </summary>
			SeeAllMessages = 2,
		}

	}
}
