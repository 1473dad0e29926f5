/*
 * Collects the outcome of a login attempt: success flag, tokens, user and site identifiers, and a
 * set of failure flags. Two methods turn the failure state into client messages. One picks a
 * single error key by a fixed priority. The other builds a parameterised message, and only for the
 * scenario Cul case.
 */
using Common.Enums.EntityEnums;
using Newtonsoft.Json;

namespace DomainServices.Contracts.Security;

public class LoginAuthenticationUserResultContract
{
    public bool IsAuthenticated { get; set; }

    public bool IsInvalidLicenseActivation { get; set; }

    public bool HasLicenseExpired { get; set; }

    public bool HasUserExpired { get; set; }

    public bool IsLicenseScenarioCulExceeded { get; set; }

    public bool IsMultipleUserSession { get; set; }

    public bool HasLoginAttemptsExceeded { get; set; }

    public bool HasUserBeenDeactivated { get; set; }

    public int? LicenseScenarioCul { get; set; }

    public string Token { get; set; }

    public string RefreshToken { get; set; }

    public bool AreDepartmentsEnabled { get; set; }

    public DateTime Expires { get; set; }

    public string ErrorID { get; set; }

    public LoginAuthenticationResultContract AuthenticationModel { get; set; }

    public Guid UserId { get; set; }

    public Guid SiteId { get; set; }

    [JsonProperty]
    public bool IsActiveDirectoryAuthActive { get; internal set; }

    public bool IsConfigurationInProgress { get; set; }

    public SynchronizationRoleEnum? SynchronizationRole { get; set; }

    public bool MustChangePassword { get; set; }

    public string SuperUserPasswordResultCode { get; set; }

    public string ConnectedServerName { get; set; }

    /// <summary>
    /// Any non-null ErrorID counts as an exception, whatever its content.
    /// </summary>
    public bool ExceptionThrown => ErrorID != null;

    /// <summary>
    /// Checks the flags in a fixed order and returns the first match. So with ErrorID set and
    /// HasLicenseExpired true, the result is LoginError_ExceptionThrown.
    /// IsLicenseScenarioCulExceeded and IsMultipleUserSession are not consulted here. With no flag
    /// set and no super-user code, the fallback is LoginError_Unauthorized.
    /// </summary>
    public string GetErrorDisplayedForUser()
    {
        if (ExceptionThrown)
        {
            return "LoginError_ExceptionThrown";
        }

        if (HasLicenseExpired)
        {
            return "LoginError_LicenseExpired";
        }

        if (HasUserExpired)
        {
            return "LoginError_UserExpired";
        }

        if (IsInvalidLicenseActivation)
        {
            return "LoginError_InvalidLicense";
        }

        if (IsConfigurationInProgress)
        {
            return "LoginError_ConfigurationInProgess";
        }

        if (HasUserBeenDeactivated)
        {
            return "LoginError_UserDeactivated";
        }

        if (HasLoginAttemptsExceeded)
        {
            return "LoginError_LoginAttemptsExceeded";
        }

        // A non-blank super-user password result code is returned unchanged and serves as the
        // message key itself.
        if (!string.IsNullOrWhiteSpace(SuperUserPasswordResultCode))
        {
            return SuperUserPasswordResultCode;
        }

        return "LoginError_Unauthorized";
    }

    /// <summary>
    /// Returns null unless the scenario Cul was exceeded. In that case the limit is passed as the
    /// licenseScenarioCul parameter, with a null limit rendered as 0; for example, a limit of 5
    /// becomes "5".
    /// </summary>
    public global::Common.TranslatedClientMessage GetErrorTranslatedClientMessage()
    {
        if (IsLicenseScenarioCulExceeded)
        {
            return new global::Common.TranslatedClientMessage(
                "LoginError_LicenseScenarioCulExceeded",
                new Dictionary<string, string>
                {
                    { "licenseScenarioCul", LicenseScenarioCul.GetValueOrDefault().ToString() }
                });
        }

        return null;
    }
}
