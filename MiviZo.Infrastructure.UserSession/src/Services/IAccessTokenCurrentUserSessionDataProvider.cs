/*
 * Declares an internal, parameterless, asynchronous lookup of the current user's session data.
 */
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services;

internal interface IAccessTokenCurrentUserSessionDataProvider
{
    Task<UserSessionData> GetCurrentUserSessionData();
}
