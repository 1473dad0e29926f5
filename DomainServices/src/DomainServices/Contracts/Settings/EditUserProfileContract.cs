/*
 * Profile edit input: phone, badge identifiers and ArcGIS account fields.
 */
using DomainModel.Entitites;
using DomainServices.Settings.Shared;

namespace DomainServices.Contracts.Settings;

public class EditUserProfileContract : IArcgisAccountInput {
	public string Phone { get; set; }
	public string Transponder { get; set; }
	public string Barcode { get; set; }

	public string ArcgisUserName { get; set; }
	public string ArcgisPassword { get; set; }
	public bool IsArcgisPasswordChanged { get; set; }

	/// <summary>
	/// Writes only phone, transponder and barcode onto the given user and returns that same
	/// instance.
	/// </summary>
	public User FillUser(User user) {
		user.Phone = Phone;
		user.TransponderId = Transponder;
		user.BarcodeId = Barcode;
		return user;
	}
}
