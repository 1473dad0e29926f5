/*
 * Carries one role to the user form with flags saying whether the user holds it, either as a user
 * role (with a main flag) or as a selected resource role. No constructor sets Departments.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Users.Form {
	public class RoleContract : BaseEntityContract {
		public string? ShortDescription { get; set; }
		public bool IsMain { get; set; }
		public bool IsSelected { get; set; }
		public List<DepartmentContract> Departments { get; set; }

		/// <summary>
		/// Copies the shared fields, so each public constructor only sets the selection flags.
		/// </summary>
		private RoleContract(Role role) {
			Id = role.Id;
			Name = role.Name;
			ShortDescription = role.ShortDescription;
		}

		public RoleContract(Role role, List<UserRole> userRoles) : this(role) {
			IsSelected = userRoles.Any(userRole => role.Id == userRole.RoleId);
			IsMain = userRoles.Any(userRole => role.Id == userRole.RoleId && userRole.IsMain);
		}

		/// <summary>
		/// Only membership by id is checked here, so IsMain stays false.
		/// </summary>
		public RoleContract(Role role, List<Guid> selectedResourceRoles) : this(role) {
			IsSelected = selectedResourceRoles.Any(x => x == role.Id);
		}
	}

	public class RoleInputContract {
		public Guid Id { get; set; }
		public bool IsSelected { get; set; }
		public bool IsMain { get; set; }
	}
}
