/*
 * Reads per-call metadata when a stream connects: an optional start date from a header, and the
 * caller's user id from the bearer token in the authorization header.
 */
using MiviZo.GrpcService.Services;
using Common.Logging;
using Grpc.Core;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;

namespace MiviZo.GrpcService.Helpers;

public class StreamHelper
{
    public static DateTime GetOffsetDate(ServerCallContext context, ILogger logger)
    {
        DateTime dateMin = DateTime.MinValue;
        // The key comparison ignores case, so any casing of the header name matches.
        Metadata.Entry? offsetDate = context.RequestHeaders.FirstOrDefault(e => e.Key.ToLower() == "DateTimeOffset".ToLower());
        if (offsetDate != null)
        {
            logger.Info($"Stream connected, offset date: { offsetDate.Value }.");
            // The return value of TryParseExact is ignored. On a failed parse, dateMin is reset to
            // DateTime.MinValue, the same result as when the header is absent.
            DateTime.TryParseExact(offsetDate.Value, "dd.MM.yyyy HH:mm:ss", CultureInfo.CurrentCulture, DateTimeStyles.None, out dateMin);
        }
        else
        {
            logger.Info("Stream connected.");
        }

        return dateMin;
    }

    /// <summary>
    /// Removes the "Bearer " prefix and decodes the JWT. First throws if neither name claim is
    /// present, and the Guid constructor throws if the claim value is not a Guid. A null or empty
    /// token returns null.
    /// </summary>
    public static Guid? ParseToken(string? accessToken)
    {
        if (!string.IsNullOrEmpty(accessToken))
        {
            accessToken = accessToken.Replace("Bearer ", string.Empty);
            JwtSecurityToken tokenObj = new JwtSecurityTokenHandler().ReadJwtToken(accessToken);
            System.Security.Claims.Claim nameClaim = tokenObj.Claims.First(x => x.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name" || x.Type.ToLower() == "unique_name");
            return new Guid(nameClaim.Value);
        }

        return null;
    }

    public static Guid? GetUserId(ServerCallContext context)
    {
        // The header lookup uses the exact key "authorization". When the header is missing, the
        // conditional access passes null and the result is null.
        return ParseToken(context.RequestHeaders.FirstOrDefault(s => s.Key == "authorization")?.Value);
    }
}
