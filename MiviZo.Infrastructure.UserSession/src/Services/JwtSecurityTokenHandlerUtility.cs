/*
 * Reads the user id from a JWT and builds HMAC-SHA256-signed access tokens from a claims contract,
 * using a new JwtSecurityTokenHandler on each call.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Common.Constants;
using Common.Security;
using DomainServices.Security.Helpers;
using Microsoft.IdentityModel.Tokens;

namespace MiviZo.Infrastructure.UserSession.Services;

public class JwtSecurityTokenHandlerUtility : IJwtSecurityTokenHandlerUtility
{
    private const string UniqueTokenClaim = "unique_name";

    /// <summary>
    /// ReadJwtToken only parses the token and checks neither signature nor lifetime. First throws
    /// InvalidOperationException when no matching claim exists, and new Guid throws FormatException
    /// when the claim value is not a GUID.
    /// </summary>
    public Guid ReadTokenUserId(string accessToken)
    {
        var readJwtToken = new JwtSecurityTokenHandler().ReadJwtToken(accessToken);
        // Accepts either the long ClaimTypes.Name URI or the short "unique_name" type; the short
        // one is compared after lowercasing, so "Unique_Name" also matches.
        var nameClaim = readJwtToken.Claims.First(x => x.Type == ClaimTypes.Name || x.Type.ToLower() == UniqueTokenClaim);
        return new Guid(nameClaim.Value);
    }
    
    /// <inheritdoc/>
    public string CreateAccessToken(ClaimsWithSiteIdContract accessTokenClaims, DateTime issuedAt, DateTime expires,
        SymmetricSecurityKey signingKey)
    {
        var tokenHandler = new JwtSecurityTokenHandler();
        var claims = ClaimsHelper.GetClaimsList(accessTokenClaims);
        var tokenDescriptor = new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity(claims),
            IssuedAt = issuedAt,
            Expires = expires,
            SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.HmacSha256Signature)
        };
        // WriteToken serialises the signed token into the compact header.payload.signature string.
        var token = tokenHandler.CreateToken(tokenDescriptor);
        return tokenHandler.WriteToken(token);
    }
}
