/*
 * Declares storing, validating, invalidating and reading refresh tokens per user, plus async
 * deletion of expired tokens that returns an int.
 */
namespace DomainServices.Interfaces.Security;

public interface IUserRefreshTokenService
{
    void CreateForUser(Guid userId, string refreshToken, DateTime expirationDate);

    bool IsValid(Guid userId, string refreshToken);

    void Invalidate(Guid userId, string refreshToken);

    string? GetRefreshTokenForUser(Guid userId);

    Task<int> DeleteExpiredTokens();
}
