/*
 * Assembles everything the user edit form needs: the user, the role lists split into internal and
 * resource roles, license enum choices, the department tree and the resource types. Construction
 * runs as a chain: the private constructor fills the license lists and resource types, the middle
 * one builds the role lists and department tree and empties both id lists, and the full
 * constructor then adds the user and replaces those id lists from the link rows. Used alone, the
 * middle constructor leaves User, MainDepartmentId and SelectedResourceTypeIds unset.
 */
using Common;
using Common.Enums;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Roles;
using DomainModel.Entitites;
using DomainServices.Settings.Shared;
using Licensing.Enums;
using Common.Roles;

namespace DomainServices.Contracts.Administration.Users.Form {
	public class UserFormContract {
		public UserContract User { get; set; }
		public List<RoleContract>? Roles { get; set; }

		/// <summary>
		/// Get-only, so it can only be filled inside a constructor.
		/// </summary>
		public List<RoleContract>? ResourceRoles {
			get;
		}

		public List<EnumContract<OrganizationEnum>> LicenseOrganizations { get; set; }
		public List<EnumContract<ScenarioLevelEnum>> LicenseScenarioLevels { get; set; }
		public List<EnumContract<GeomapsLevelEnum>> LicenseGeompasLevels { get; set; }
		public List<DepartmentsContract>? Departments { get; set; }
		public List<Guid>? DepartmentsIds { get; set; }
		public List<Guid> ResourceTypeDepartmentsIds { get; set; }
		public Guid? MainDepartmentId { get; set; }
		public List<ResourceTypeContract>? ResourceTypes { get; set; }
		public List<Guid> SelectedResourceTypeIds { get; set; }
		public string SuperUserLoginName => "Superuser";
	
		public UserFormContract(User user, List<Role> roles, List<UserRole> userRoles, List<Guid> selectedResourceRoles, List<ResourceTypeDepartmentStation> resourceTypeDepartmentStations, List<UserDepartmentStation> userDepartmentStations, List<DepartmentsContract> departmentContractsTree, ArcgisAccountSetting? arcgisAccount, List<ResourceTypeContract> resourceTypes, List<Guid> selectedResourceTypeIds) : this(roles, userRoles.Where(userRole => userRole.UserId == user.Id).ToList(), selectedResourceRoles, departmentContractsTree, resourceTypes) {
			// Filters links to this user, because userRoles may hold other users' rows. The
			// filtered list also marks role selection above.
			User = new UserContract(user, userRoles.Where(userRole => userRole.UserId == user.Id).ToList(), arcgisAccount);
			// Takes every link row given, without the user filter applied to roles, and overwrites
			// the empty list from the chained constructor.
			DepartmentsIds = userDepartmentStations.Select(s=>s.DepartmentStationId).ToList();
			ResourceTypeDepartmentsIds = resourceTypeDepartmentStations.Select(s=>s.DepartmentStationId).ToList();
			MainDepartmentId = GetMainDepartmentId(userDepartmentStations);
			SelectedResourceTypeIds = selectedResourceTypeIds;
		}

		public UserFormContract(List<Role> roles, List<UserRole> userRoles, List<Guid> selectedResourceRoles, List<DepartmentsContract> departmentContractsTree, List<ResourceTypeContract> resourceTypes) : this(resourceTypes) {
			// Roles are kept by their function flags; a role whose functions mark it both internal
			// and resource appears in both lists, with separate selection rules.
			Roles = roles.Where(x=>new RoleFunctions(x.Functions).InternalRole).Select(role => new RoleContract(role, userRoles)).ToList();
			ResourceRoles = roles.Where(x=>new RoleFunctions(x.Functions).ResourceRole).Select(role => new RoleContract(role, selectedResourceRoles)).ToList();
			Departments = departmentContractsTree;
			DepartmentsIds = new List<Guid>();
			ResourceTypeDepartmentsIds = new List<Guid>();
		}
		
		private UserFormContract(List<ResourceTypeContract> resourceTypes) {
			LicenseOrganizations = EnumHelper.GetEnumContractList<OrganizationEnum>();
			LicenseScenarioLevels = EnumHelper.GetEnumContractList<ScenarioLevelEnum>();
			LicenseGeompasLevels = EnumHelper.GetEnumContractList<GeomapsLevelEnum>();
			ResourceTypes = resourceTypes;
		}
		
		/// <summary>
		/// Returns the station of the first main link row; no main row or a null list gives null.
		/// </summary>
		private static Guid? GetMainDepartmentId(IEnumerable<UserDepartmentStation>? userDepartmentStations) {
			return userDepartmentStations?.FirstOrDefault(x => x.IsMain)?.DepartmentStationId;
		}
	}
}
