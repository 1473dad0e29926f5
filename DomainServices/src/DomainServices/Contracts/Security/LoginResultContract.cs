/*
 * Returns the login outcome to the client. It holds the authentication flag, the token pair with
 * its expiry, an error ID, an error message key or a translated error message, and the
 * synchronization role. It also carries overrides for translations and the time format, plus the
 * connected server name.
 */
using Common;
using Common.Enums.EntityEnums;
using Newtonsoft.Json;

namespace DomainServices.Contracts.Security;

public class LoginResultContract
{
    public bool IsAuthenticated { get; set; }

    public string Token { get; set; }

    public string RefreshToken { get; set; }

    public bool AreDepartmentsEnabled { get; set; }

    public bool IsMultipleUserSession { get; set; }

    public DateTime Expires { get; set; }

    public string ErrorID { get; set; }

    public string ErrorMessageKey { get; set; }

    public LoginAuthenticationResultContract AuthenticationModel { get; set; }

    public Guid UserId { get; set; }

    /// <summary>
    /// Whether system uses active directory authentication
    /// </summary>
    [JsonProperty]
    public bool IsActiveDirectoryAuthActive { get; internal set; }

    public bool IsConfigurationInProgress { get; set; }

    public bool MustChangePassword { get; set; }

    public SynchronizationRoleEnum? SynchronizationRole { get; set; }

    public TranslatedClientMessage ErrorTranslatedClientMessage { get; set; }

    public bool IsLicenseScenarioCulExceeded { get; set; }

    public Dictionary<string, string> TranslationOverwrites { get; set; }

    public string TimeFormatOverwrite { get; set; }

    public string ConnectedServerName { get; set; }
}
