using Common.Attributes.Validation;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Settings;

public class ChangePasswordContract
{
	/// <summary>
	/// New password of 8 to 60 characters, with a lowercase letter, an uppercase letter, a digit
	/// and one other character.
	/// </summary>
	[TranslatedRequired]
	[RegularExpression("^(?=.*[a-z])(?=.*[A-Z])(?=.*\\d)(?=.*[^\\da-zA-Z]).{8,60}$")]
	public string NewPassword { get; set; }

	[TranslatedRequired]
	public string OldPassword { get; set; }

	/// <summary>
	/// Zmena hesla po force zmene po logine, nemusi byt vyplnene pridelovanie prav a schvalovanie
	/// </summary>
	public bool AfterLogin { get; set; }
}
