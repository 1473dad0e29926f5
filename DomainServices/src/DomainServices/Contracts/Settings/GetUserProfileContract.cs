/*
 * Read-only view of a user's profile, built from the user entity and an optional ArcGIS account
 * setting.
 */
using DomainModel.Entitites;
using DomainServices.Settings.Shared;

namespace DomainServices.Contracts.Settings;

public class GetUserProfileContract {

	public string Name { get; set; }
	public string Initials { get; set; }

	public string Phone { get; set; }
	public string Transponder { get; set; }
	public string Barcode { get; set; }

	public string ArcgisUserName { get; set; }
	/// <summary>
	/// Set only by the constructor. It is true when an account exists and its password is
	/// non-empty, and the password itself is not exposed.
	/// </summary>
	public bool HasArcgisPassword { get; }

	public bool CanChangePassword { get; set; }

	public Guid Id { get; set; }

	public GetUserProfileContract(User user, ArcgisAccountSetting arcgisAccount) {
		Name = user.Name;
		Initials = user.Initials;
		Phone = user.Phone;
		Transponder = user.TransponderId;
		Barcode = user.BarcodeId;
		// Inverts the entity's CannotChangePassword flag.
		CanChangePassword = !user.CannotChangePassword;
		Id = user.Id;

		if (arcgisAccount != null) {
			ArcgisUserName = arcgisAccount.UserName;
			HasArcgisPassword = !string.IsNullOrEmpty(arcgisAccount.Password);
		}
	}
}
