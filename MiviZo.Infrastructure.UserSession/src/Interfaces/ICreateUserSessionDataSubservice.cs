/*
 * Declares the asynchronous creation of a new user session entry from a security context. The
 * caller states whether it is a mobile session and may pass an access token, which defaults to
 * null.
 */
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Interfaces;

public interface ICreateUserSessionDataSubservice
{
    Task<UserSessionData> CreateNewSessionEntry(ISecurityContext securityContext, bool isMobileSession, string providedAccessToken = null);
}
