/*
 * Supplies the current user's session data asynchronously.
 */
using MiviZo.Infrastructure.UserSession.Models;
using System.Threading.Tasks;

namespace MiviZo.Infrastructure.UserSession.Interfaces
{
    public interface ICurrentUserSessionDataProvider
    {
        Task<UserSessionData> GetCurrentUserSessionData();
    }
}
