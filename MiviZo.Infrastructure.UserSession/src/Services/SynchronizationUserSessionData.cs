/*
 * Session data for synchronization work, carrying a fixed literal in place of a real access token
 * and always marked non-mobile.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services
{
    public class SynchronizationUserSessionData : UserSessionData
    {
        public SynchronizationUserSessionData(ISecurityContext securityContext)
            : base("SynchronizationUserSessionData", securityContext, false)
        {
        }
    }
}
