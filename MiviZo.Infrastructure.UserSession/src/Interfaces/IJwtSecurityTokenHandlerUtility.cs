/*
 * Reads a user id out of an access token and builds a token signed with a symmetric key.
 */
using Common.Security;
using Microsoft.IdentityModel.Tokens;
using System;

namespace MiviZo.Infrastructure.UserSession.Interfaces
{
    public interface IJwtSecurityTokenHandlerUtility
    {
        Guid ReadTokenUserId(string accessToken);
        string CreateAccessToken( ClaimsWithSiteIdContract accessTokenClaims, DateTime issuedAt, DateTime expires, SymmetricSecurityKey signingKey);
    }
}
