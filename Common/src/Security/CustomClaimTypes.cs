/*
 * String names of custom claim types, held as constants so that every user of them shares the same
 * keys.
 */
namespace Common.Security
{
	public static class CustomClaimTypes
	{
		public const string TypeOfUser = "TypeOfUser";
		public const string AdministratorUserSubtype = "AdministratorUserSubtype";
		public const string DepartmentStationId = "DepartmentStationId";
		/// <summary>
		/// IssuedAt uses the short name iat, the standard JWT issued-at claim name, rather than its
		/// member name.
		/// </summary>
		public const string IssuedAt = "iat";
		public const string SynchronizationClientName = "SynchronizationClientName";
		public const string IsActiveDirectorySynchronizationClient = "IsActiveDirectorySynchronizationClient";
		public const string ConnectedServerName = "ConnectedServerName";
	}
}
