/*
 * Builds a LoggedUserInfo for the current request from the user's session when one exists.
 * Otherwise it returns the object with default values.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Interfaces.Security;
using DomainServices.Security.Sessions;

namespace MiviZo.Middlewares
{
    public class LoggedUserInfoProvider : ILoggedUserInfoProvider
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider;

        public LoggedUserInfoProvider(
            IUserSessionManager userSessionManager, 
            IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider)
        {
            this.userSessionManager = userSessionManager;
            this.currentRoleAndMissionProvider = currentRoleAndMissionProvider;
        }

        public async Task<LoggedUserInfo> GetLoggedUserInfo()
        {
            var result = new LoggedUserInfo();
            var currentUserSession = await this.userSessionManager.TryGetCurrentSession();
            // A null session leaves every field at its default.
            if (currentUserSession is not null)
            {
                result.UserId = currentUserSession.UserId;
                result.DepartmentId = currentUserSession.DepartmentStationId;
                // Role and mission come from the session settings provider rather than the session
                // object. The remaining fields, including the list of active role ids, come from
                // the session itself.
                result.CurrentRoleId = this.currentRoleAndMissionProvider.GetCurrentRoleId();
                result.CurrentMissionId = this.currentRoleAndMissionProvider.GetCurrentMissionId();
                result.SiteId = currentUserSession.SiteId;
                result.RoleIds = currentUserSession.ActiveRoles.Select(s => s.RoleId).ToList();
            }
            return result;
        }
    }
}
