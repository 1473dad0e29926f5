/*
 * Declares an internal, parameterless, asynchronous lookup of the current user's session data,
 * with the same signature as the access-token provider.
 */
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services;

internal interface ISynchronizationCurrentUserSessionDataProvider
{
    Task<UserSessionData> GetCurrentUserSessionData();
}
