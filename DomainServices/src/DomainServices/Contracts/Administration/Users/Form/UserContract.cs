/*
 * Flattens a user entity into the form's user section, with role links mapped to UserRoleContract
 * and, in the longer constructor, ArcGIS account details. The password is never copied out; only
 * whether it is empty is. The ArcGIS constructor runs the base mapping first, then adds account
 * fields.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Settings.Shared;
using Licensing.Enums;

namespace DomainServices.Contracts.Administration.Users.Form {
	public class UserContract : BaseEntityContract {
		public string? Initials { get; set; }
		public string? Email { get; set; }
		public string? BusinessId { get; set; }
		public string? Rank { get; set; }
		public string? BarcodeId { get; set; }
		public string? TransponderId { get; set; }
		public string? ClientName { get; set; }
		public string? Phone { get; set; }
		/// <summary>
		/// Neither constructor sets this; it stays null unless the caller assigns it.
		/// </summary>
		public Guid? MainRoleId { get; set; }
		public TypeOfUserEnum TypeOfUserEnum { get; set; }
		public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
		public bool AccountDeactivated { get; set; }
		public bool CannotChangePassword { get; set; }
		public bool IsEmptyPassword { get; set; }
		public bool LoginBypassActiveDirectory { get; set; }
		public string? ArcgisUserName { get; set; }
		public bool HasArcgisPassword { get; set; }
		public List<UserRoleContract> Roles { get; set; }
		public OrganizationEnum? LicenseOrganization { get; set; }
		public ScenarioLevelEnum? LicenseScenarioLevel { get; set; }
		public GeomapsLevelEnum? LicenseGeomapsLevel { get; set; }
		public string? ActiveDirectoryLogin { get; set; }
		public bool MustChangePassword { get; set; }
		public DateTime? ExpirationDate { get; set; }
	
		public UserContract() { }
		public UserContract(User user, List<UserRole> userRoles) {
			Id = user.Id;
			Initials = user.Initials;
			Email = user.Email;
			Name = user.Name;
			BusinessId = user.BusinessId;
			Rank = user.Rank;
			ClientName = user.ClientName;
			BarcodeId = user.BarcodeId;
			TransponderId = user.TransponderId;
			Phone = user.Phone;
			TypeOfUserEnum = user.TypeOfUser;
			AdministratorUserSubtype = user.AdministratorUserSubtype;
			AccountDeactivated = user.AccountDeactivated;
			CannotChangePassword = user.CannotChangePassword;
			LoginBypassActiveDirectory = user.LoginBypassActiveDirectory;
			LicenseOrganization = user.LicenseOrganization;
			LicenseScenarioLevel = user.LicenseScenarioLevel;
			LicenseGeomapsLevel = user.LicenseGeomapsLevel;
			ActiveDirectoryLogin = user.ActiveDirectoryLogin;
			MustChangePassword = user.MustChangePassword;
			// Null and "" both count as an empty password, so the form can tell whether one exists
			// without seeing it.
			IsEmptyPassword = string.IsNullOrEmpty(user.Password);
			ExpirationDate = user.ExpirationDate;
			// One entry per link row in the order given; the rows are not filtered by user here,
			// so the caller must pass only this user's rows.
			Roles = userRoles.Select(userRole => new UserRoleContract(userRole)).ToList();
		}
		
		/// <summary>
		/// A null account leaves ArcgisUserName null and HasArcgisPassword false; otherwise only
		/// the name and whether a password is set are exposed.
		/// </summary>
		public UserContract(User user, List<UserRole> userRoles, ArcgisAccountSetting? arcgisAccount) : this(user, userRoles) {
			if (arcgisAccount is not null) {
				ArcgisUserName = arcgisAccount.UserName;
				HasArcgisPassword = !string.IsNullOrEmpty(arcgisAccount.Password);
			}
		}
	}
}
