/*
 * Login request identified by a user id from an external identity provider.
 */
namespace DomainServices.Contracts.Security;

public class ExternalIdentityProviderLoginContract : LoginContract
{
	public string ExternalUserId { get; set; }
}
