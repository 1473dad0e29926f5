/*
 * Connection and client options for an external identity provider, held per site.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class ExternalIdentityProviderSettings
    {
        public bool IsEnabled { get; set; } = false;
        public bool UsePKCE { get; set; } = true;
        public string ProviderUri { get; set; }
        public string ProviderOpenIdConfigurationUrl { get; set; }
        public string ProviderAuthUrl { get; set; }
        public string ProviderLogoutUrl { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        /// <summary>
        /// Get-only and mirrors ClientId; Json.NET writes it on save but has no setter to fill on
        /// load.
        /// </summary>
        public string ValidAudience => ClientId;
        public string ClaimUserId { get; set; } = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress";
    }
}
