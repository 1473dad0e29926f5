namespace DomainServices.Contracts.Security;

/// <summary>
/// This is a wrapper used for getting additional info used in UserSite login contracts. Because of multiple ways of logging
/// this a single contract exposing all the possible values available.
/// </summary>
public sealed class UserSiteWrapperContract
{
    public string Login { get; }

    public string Password { get; }

    public string Site { get; }

    public string SynchronizationClientName { get; }

    public string ActiveDirectoryLogin { get; }

    public string ExternalUserId { get; }

    public UserSiteWrapperContract(ExternalIdentityProviderLoginContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        Login = contract.Login;
        Password = contract.Password;
        Site = contract.Site;
        SynchronizationClientName = contract.SynchronizationClientName;
        ExternalUserId = contract.ExternalUserId;
    }

    /// <summary>
    /// ActiveDirectoryLogin and ExternalUserId stay null here.
    /// </summary>
    public UserSiteWrapperContract(UserSiteContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        Login = contract.Login;
        Password = contract.Password;
        Site = contract.Site;
        SynchronizationClientName = contract.SynchronizationClientName;
    }

    /// <summary>
    /// The cast runs the UserSiteContract constructor first, which copies the shared fields and
    /// does the null check.
    /// </summary>
    public UserSiteWrapperContract(ActiveDirectoryUserSiteContract contract)
        : this((UserSiteContract)contract)
    {
        ActiveDirectoryLogin = contract.ActiveDirectoryLogin;
    }
}
