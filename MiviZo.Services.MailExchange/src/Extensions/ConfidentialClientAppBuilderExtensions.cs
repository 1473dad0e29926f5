/*
 * Passes the client app's UserTokenCache and the given user id to CxTokenCacheFactory.Create, then
 * returns the same app instance so the call can end a builder chain. The confidential and public
 * client overloads do the same thing.
 */
using MiviZo.Services.Mail.Exchange.Services;

using Microsoft.Identity.Client;

namespace MiviZo.Services.Mail.Exchange.Extensions;

public static class ConfidentialClientAppBuilderExtensions
{
    internal static IConfidentialClientApplication WithDatabaseTokenCache(
        this IConfidentialClientApplication app,
        string userId,
        CxTokenCacheFactory factory)
    {
        factory.Create(app.UserTokenCache, userId);
        return app;
    }
    internal static IPublicClientApplication WithDatabaseTokenCache(
        this IPublicClientApplication app,
        string userId,
        CxTokenCacheFactory factory)
    {
        factory.Create(app.UserTokenCache, userId);
        return app;
    }
}
