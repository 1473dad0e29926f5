/*
 * Snapshot of the current user session. It holds the optional site, the user id, the user type and
 * subtype, and the department station. It also carries the flag for department usage, the
 * configured roles, the active roles and the ids of opened missions.
 */
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession.Contracts;

namespace DomainServices.Contracts.Security
{
	public class GetCurrentUserSessionContract
	{
		public Guid? SiteID { get; set; }
		public Guid UserID { get; set; }
		public TypeOfUserEnum? UserType { get; set; }
		public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
		/// <summary>
		/// Идентификатор пожарного депо, если присутствует
		/// </summary>
		public Guid? DepartmentStationId { get; set; }

		/// <summary>
		/// Признак использования пожарных депо
		/// </summary>
		public bool DepartmentsUsageEnabled { get; set; }
		public IEnumerable<RoleConfigurationContract> Roles { get; set; }
		public IEnumerable<UserActiveRoleContract> ActiveRoles { get; set; }
		public IEnumerable<Guid> OpenedMissionIDs { get; set; }
	}
}
