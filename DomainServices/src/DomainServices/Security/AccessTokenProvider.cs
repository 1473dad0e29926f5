/*
 * Reads the bearer access token stored for the current HTTP request and offers an MD5 hash of it.
 * The hash method awaits the token method, and both return an empty string when there is no
 * request context or no token.
 */
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using System;
using System.Threading.Tasks;
using Common;
using Common.Extensions;

namespace DomainServices.Security
{
    internal class AccessTokenProvider : IAccessTokenProvider
    {
        private readonly IHttpContextAccessor httpContextAccessor;

        public AccessTokenProvider(IHttpContextAccessor httpContextAccessor)
        {
            this.httpContextAccessor = httpContextAccessor;
    }

        /// <inheritdoc/>
        public Task<string> GetCurrentUserAccessToken()
        {

            // If the accessor or its HttpContext is null, the ?. chain gives null and ?? returns a
            // completed empty-string task, so callers never await null.
            return httpContextAccessor?.HttpContext?.GetTokenAsync("Bearer", "access_token")
                   ?? Task.FromResult<string>(string.Empty);
        }

        /// <inheritdoc/>
        public async Task<string> GetCurrentUserAccessTokenHash()
        {
            string token = await GetCurrentUserAccessToken();

            // Without a token, the result is an empty string rather than a hash.
            if (token.IsNullOrEmpty())
            {
                return string.Empty;
            }

            return MD5Helper.CreateMD5(token);
        }
    }
}
