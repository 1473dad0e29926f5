/*
 * Builds REST views of active user sessions from the session manager. Both public Get methods
 * share one private helper that loads every session, filters it, and projects each session into a
 * flat contract.
 */
using Common;
using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Security;
using DomainServices.Security.Sessions;

namespace MiviZo.RestApi.Services;

public class ActiveUserRestApiService(IUserSessionManager userSessionManager) : IActiveUserRestApiService
{
	private readonly IUserSessionManager userSessionManager = userSessionManager;

	/// <summary>
	/// With no user id, sessions are kept only if they have a user type and that type is not in the
	/// forbidden list; sessions with no user type are dropped.
	/// </summary>
	private Func<BaseUserSessionContract, bool> activeUserDisplayFilter = user => user.UserType.HasValue && !AuthenticationHelper.ForbiddenUserTypes.Contains(user.UserType.Value);

	private async Task<List<ActiveUserRestApiContract>> GetUserSession(Guid? userId = null)
	{
		var activeUsers = await userSessionManager.GetUsersSessions();
		// Filtering by an explicit user id skips the user-type filter entirely, so a session whose
		// type is forbidden is still returned when asked for by id.
		activeUsers = !userId.HasValue ? activeUsers.Where(activeUserDisplayFilter).ToList() : activeUsers.Where(s => s.UserId == userId).ToList();

		return [.. activeUsers.Select(s => new ActiveUserRestApiContract
		{
			UserId = s.UserId,
			DepartmentStationId = s.DepartmentStationId,
			MissionIds = [.. s.OpenedMissions.Select(a => a.MissionId)],
			RoleIds = [.. s.ActiveRoles.Select(r => r.RoleId)],
			IsMobileSession = s.IsMobileSession,
			ConnectedServerName = s.ConnectedServerName
		})];
	}

	public async Task<List<ActiveUserRestApiContract>> Get()
	{
		var result = await GetUserSession();
		return result;
	}

	public async Task<ActiveUserRestApiContract?> Get(Guid userId)
	{
		var result = await GetUserSession(userId);
		// SingleOrDefault throws if the same user has more than one session; it returns null when
		// none match.
		return result.SingleOrDefault();
	}
}
