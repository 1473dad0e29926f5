/*
 * Flattens a user entity into one row of the users grid, naming the main role and main department
 * and, for mobile users only, listing all role names. DisplayName is set only by the two-argument
 * constructor.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Users.Grid {
	public class UserGridContract {
		public Guid Id { get; set; }
		public string? Initials { get; set; }
		public string Name { get; set; }
		public string? DisplayName { get; set; }
		public EnumContract<TypeOfUserEnum> TypeOfUser { get; set; }
		public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
		public string? MainRoleName { get; set; }
		public string? MainDepartmentName { get; set; }
		/// <summary>
		/// Get-only and set only by the entity constructor, so a row made with the empty
		/// constructor has null here.
		/// </summary>
		public string[] Roles { get; }
		public bool IsDeactivated { get; set; }
		public string? Phone { get; set; }

		public UserGridContract() { }

		public UserGridContract(User user) {
			Id = user.Id;
			Initials = user.Initials;
			Name = user.Name;
			TypeOfUser = new EnumContract<TypeOfUserEnum>(user.TypeOfUser);
			AdministratorUserSubtype = user.AdministratorUserSubtype;
			Phone = user.Phone;
			IsDeactivated = user.AccountDeactivated;
			// Reads the Role and DepartmentStation navigations, so these collections and their
			// targets must be loaded; no main link gives null.
			MainRoleName = user.UserRoles.FirstOrDefault(d => d.IsMain)?.Role.Name;
			MainDepartmentName = user.UserDepartmentStations.FirstOrDefault(d => d.IsMain)?.DepartmentStation.Name;
			// Non-mobile users always get an empty array, never null.
			Roles = user.TypeOfUser == TypeOfUserEnum.Mobile
				? user.UserRoles.Select(x => x.Role.Name).ToArray()
				: Array.Empty<string>();
		}

		public UserGridContract(User user, string displayName) : this(user) {
			DisplayName = displayName;
		}
	}
}
