/*
 * Declares JWT settings: validation parameters, the symmetric signing key, token and refresh token
 * lifetimes, and clock skew.
 */
using Microsoft.IdentityModel.Tokens;

namespace DomainServices.Interfaces.Security;

public interface IJwtConfigurationProvider
{
    TokenValidationParameters GetTokenValidationParameters();
    SymmetricSecurityKey GetSigningKey();
    TimeSpan GetTokenLifetime();
    TimeSpan GetRefreshTokenLifetime();
    TimeSpan GetClockSkew();
}
