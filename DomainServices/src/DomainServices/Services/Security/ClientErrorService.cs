/*
 * Records errors that clients report, adding the caller's session, role and mission context.
 * LogClientError first drops messages that match a few known substrings. It then reads the current
 * mission and role ids, looks up the current session if there is one, and merges these with the
 * error and request contracts into one ClientErrorData record for the logger. When session data is
 * missing, empty values are used and the error is still logged.
 */
using Common.Exceptions;
using Common.Logging;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using DomainServices.Security.Sessions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Security
{
    public class ClientErrorService : IClientErrorService
    {
        private readonly ILogger logger;
        private readonly IUserSessionManager userSessionManager;
        private readonly IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider;

        public ClientErrorService(ILogger logger, IUserSessionManager userSessionManager, IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider)
        {
            this.logger = logger;
            this.userSessionManager = userSessionManager;
            this.currentRoleAndMissionProvider = currentRoleAndMissionProvider;
        }

        public async Task LogClientError(ClientErrorContract clientErrorContract, ClientRequestContract clientRequestContract)
        {
            if (IsIgnoredClientErrorMessage(clientErrorContract?.Message))
            {
                return;
            }

            var missionId = currentRoleAndMissionProvider.GetCurrentMissionId();
            var roleId = currentRoleAndMissionProvider.GetCurrentRoleId();
            // TryGetCurrentSession may yield null, so every session read in the initializer below
            // is guarded with the null-conditional operator.
            var userSession = await userSessionManager.TryGetCurrentSession();

            // Without a session, SiteId and UserId become Guid.Empty and RoleIds an empty list, so
            // the record gets placeholder values instead of nulls.
            var clientErrorData = new ClientErrorData
            {
                Message = clientErrorContract.Message,
                Column = clientErrorContract.Column,
                Line = clientErrorContract.Line,
                Stack = clientErrorContract.Stack,
                URL = clientErrorContract.URL,
                SiteId = userSession?.SiteId ?? Guid.Empty,
                UserId = userSession?.UserId ?? Guid.Empty,
                RoleIds = userSession?.ActiveRoles.Select(s => s.RoleId).ToList() ?? new System.Collections.Generic.List<Guid>(),
                IpAddress = clientRequestContract.IpAddress,
                RequestOrigin = clientRequestContract.RequestOrigin,
                RequestUserAgent = clientRequestContract.RequestUserAgent,
                MissionId = missionId,
                RoleId = roleId,
                ClientAppVersion = clientErrorContract.ClientAppVersion,
                ClientCommitHash = clientErrorContract.ClientCommitHash,
            };

            logger.LogClientError(clientErrorData);
        }

        /// <summary>
        /// Matching is a case-insensitive substring test, so "request CANCELED by user" is ignored
        /// too. Null or whitespace messages return false, so those errors are still logged.
        /// </summary>
        private static bool IsIgnoredClientErrorMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return false;
            }

            return message.Contains("Request canceled", StringComparison.OrdinalIgnoreCase)
                   || message.Contains("Unable to load blob:", StringComparison.OrdinalIgnoreCase)
                   || message.Contains("No tile available for the specified boundary", StringComparison.OrdinalIgnoreCase);
        }
    }
}
