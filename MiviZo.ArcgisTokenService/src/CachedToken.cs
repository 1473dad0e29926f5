using System;

namespace MiviZo.ArcgisTokenService
{
    /// <summary>
    /// Helper class for cached token data
    /// </summary>
    internal sealed record CachedToken(string Token, DateTimeOffset Expires, bool Ssl, string UserName, string Password);
}
