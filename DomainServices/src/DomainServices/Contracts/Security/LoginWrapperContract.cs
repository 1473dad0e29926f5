/*
 * Gathers the credentials from each supported kind of login request into one object, so the login
 * logic reads the same properties whatever the entry point. Constructors that take their source
 * directly throw ArgumentNullException on null, and each copies only the fields its source
 * provides; the rest stay null or false. The mobile flag, agent type, server name, resource and
 * external user id have public setters, so callers can change them after construction.
 */
using BraneMex.Enums;
using MiviZo.AgentsApi.Contracts;
using MiviZo.RestApi.Contracts.Authentication;

namespace DomainServices.Contracts.Security;

/// <summary>
/// This is a wrapper used for logging in. Because of multiple ways of logging
/// this a single contract exposing all the possible values available.
/// </summary>
public sealed class LoginWrapperContract
{
    public string Login { get; }

    public string Password { get; }

    public string Site { get; }

    public Guid? DepartmentStationId { get; }

    public string ActiveDirectoryLogin { get; }

    public string SynchronizationClientName { get; }

    public bool IsMobileSession { get; set; }

    public AgentTypeEnum? BraneMexAgentType { get; set; }

    public string ConnectedServerName { get; set; }

    public Guid? ResourceId { get; set; }

    public string ExternalUserId { get; set; }

    /// <summary>
    /// True for an external identity provider login or an Active Directory login. For example,
    /// ExternalUserId "abc" with no Active Directory login gives true, while both null or empty
    /// give false.
    /// </summary>
    public bool IsExternalLogin => (!string.IsNullOrEmpty(ExternalUserId)) || (!string.IsNullOrEmpty(ActiveDirectoryLogin));

    public LoginWrapperContract(LoginContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        Login = contract.Login;
        Password = contract.Password;
        Site = contract.Site;
        ResourceId = contract.ResourceId;
        DepartmentStationId = contract.DepartmentStationId;
        SynchronizationClientName = contract.SynchronizationClientName;
        ConnectedServerName = contract.ConnectedServerName;
    }

    /// <summary>
    /// Copies the shared fields through the LoginContract constructor first, then adds only the
    /// Active Directory login.
    /// </summary>
    public LoginWrapperContract(ActiveDirectoryLoginContract contract)
        : this((LoginContract)contract)
    {
        ActiveDirectoryLogin = contract.ActiveDirectoryLogin;
    }

    public LoginWrapperContract(ExternalIdentityProviderLoginContract contract)
        : this((LoginContract)contract)
    {
        ExternalUserId = contract.ExternalUserId;
    }

    /// <summary>
    /// Takes over the Active Directory and external identifiers. The synchronization client name,
    /// department station and resource are not copied and stay unset.
    /// </summary>
    public LoginWrapperContract(UserSiteWrapperContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        Login = contract.Login;
        Password = contract.Password;
        Site = contract.Site;
        ActiveDirectoryLogin = contract.ActiveDirectoryLogin;
        ExternalUserId = contract.ExternalUserId;
    }

    public LoginWrapperContract(AuthenticationContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        Login = contract.Login;
        Password = contract.Password;
        Site = contract.Site;
    }

    /// <summary>
    /// The only constructor that sets IsMobileSession, and the only one that takes an agent type.
    /// </summary>
    public LoginWrapperContract(AuthenticationRestApiContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        Login = contract.Login;
        Password = contract.Password;
        Site = contract.Site;
        IsMobileSession = true;
        DepartmentStationId = contract.DepartmentStationId;
        ResourceId = contract.ResourceId;
        BraneMexAgentType = contract.BraneMexAgentType;
    }
}
