/*
 * Decides whether the current HTTP request targets the versioned external REST API, matching paths
 * shaped like /api/v{version}/rest-api. It returns false when there is no request or the path does
 * not fit.
 */
using DomainModel.Security;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Security
{
    public class ExternalAccessManager : IExternalAccessManager
    {
        private readonly IHttpContextAccessor httpContextAccessor;

        public ExternalAccessManager(IHttpContextAccessor httpContextAccessor)
        {
            this.httpContextAccessor = httpContextAccessor;
        }

        public bool IsAccessExternal
        {
            get
            {
                var httpContext = httpContextAccessor.HttpContext;

                if (httpContext == null) return false;

                if (!httpContext.Request.Path.StartsWithSegments("/api", out var remainder))
                    return false;

                var path = remainder.Value;

                if (path == null) return false;

                if (!path.StartsWith("/v")) return false;

                // Only the character after /v must be a digit. A remainder of three characters or
                // fewer skips this check, but it then fails the slash search below.
                if (path.Length > 3 && !char.IsDigit(path[2]))
                    return false;

                var slashIndex = path.IndexOf("/", 1, System.StringComparison.Ordinal);

                if (slashIndex <= 0) return false;

                // For /api/v2/rest-api/items the remainder is /v2/rest-api/items. The slash is at
                // index 3, so the version is /v2 and the prefix /v2/rest-api matches.
                var version = path.Substring(0, slashIndex);

                var prefix = new PathString($"{version}/rest-api");
                return remainder.StartsWithSegments(prefix);
            }
        }
    }
}
