/*
 * Input for an external authentication check: a required login, a password and a site id.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Security
{
	public class CanBeExternallyAuthenticatedContract
	{
		[TranslatedRequired]
		public string Login { get; set; }

		public string Password { get; set; }
		public Guid SiteId { get; set; }
	}
}
