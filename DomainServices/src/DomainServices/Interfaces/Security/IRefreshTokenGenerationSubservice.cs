/*
 * Declares synchronous creation of a refresh token string.
 */
namespace DomainServices.Interfaces.Security;

public interface IRefreshTokenGenerationSubservice
{
    string Generate();
}
