/*
 * Bundles a created access token and refresh token with their expiry time and the claims,
 * including a site id, that belong to the access token.
 */
using Common.Security;
using System;

namespace DomainServices.Dto.Security
{
    public class CreateTokenResultDto
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime Expires { get; set; }
        public ClaimsWithSiteIdContract AccessTokenClaims { get; set; }
    }
}
