/*
 * Decides whether the current user may join each map-related hub by combining map permissions,
 * write-access and stream-access status, whether the map has streaming enabled, and the map's
 * current overtaking request. It also hands out a per-map stream group key. Keys sit in a static
 * concurrent dictionary shared by every instance of the service, so all callers see the same key
 * for a map until it is refreshed.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Security.Sessions;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace DomainServices.Services.Maps
{
	internal class MapHubService : IMapHubService
	{
		/// <summary>
		/// Static, so keys outlive any single service instance; maps a map id to a random GUID
		/// string.
		/// </summary>
		private static readonly ConcurrentDictionary<Guid, string> mapStreamGroupKeys = new();
		private readonly IMapWriteAccessManager mapWriteAccessManager;
		private readonly IMapStreamAccessManager mapStreamAccessManager;
		private readonly IUserMapPermissionsService userMapPermissionsService;
		private readonly IMapSubservice mapSubservice;
		private readonly IMapOvertakingRequestService mapOvertakingRequestService;
		private readonly IUserSessionManager userSessionManager;

		public MapHubService(
			IMapWriteAccessManager mapWriteAccessManager,
			IMapStreamAccessManager mapStreamAccessManager,
			IUserMapPermissionsService userMapPermissionsService,
			IMapSubservice mapSubservice,
			IMapOvertakingRequestService mapOvertakingRequestService,
			IUserSessionManager userSessionManager)
		{
			this.mapWriteAccessManager = mapWriteAccessManager;
			this.mapStreamAccessManager = mapStreamAccessManager;
			this.userMapPermissionsService = userMapPermissionsService;
			this.mapSubservice = mapSubservice;
			this.mapOvertakingRequestService = mapOvertakingRequestService;
			this.userSessionManager = userSessionManager;
		}

		public async Task<bool> CanUserConnectToMapHubAsync(Guid mapId)
		{
			// Edit permission is checked first; without it, neither write access nor an overtaking
			// request can admit the user.
			if (!await userMapPermissionsService.CanEditMapAsync(mapId, false))
			{
				return false;
			}
			else if (await mapWriteAccessManager.GetWriteAccessStatusAsync(mapId, false) == MapWriteAccessStatus.Allowed)
			{
				return true;
			}
			else
			{
				// Write access is not Allowed here, but the user may still connect if they are the
				// overtaking user named in the map's current request; no request means refusal.
				var currentRequest = await mapOvertakingRequestService.GetCurrentRequestOrNullAsync(mapId);
				if (currentRequest != null)
				{
					var currentUserSession = await userSessionManager.GetCurrentUserSession();
					if (currentRequest.OvertakingUserId == currentUserSession.UserId)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// All three checks must pass in order: watch permission, streaming enabled on the map,
		/// then stream access status Allowed; the first failing check returns false.
		/// </summary>
		public async Task<bool> CanUserConnectToMapStreamHubAsync(Guid mapId)
		{
			if (!await userMapPermissionsService.CanWatchMapStreamAsync(mapId))
			{
				return false;
			}
			if (!await mapSubservice.HasStreamEnabledAsync(mapId))
			{
				return false;
			}
			var streamAccessStatus = mapStreamAccessManager.GetStreamAccessStatus(mapId);
			if (streamAccessStatus != MapStreamAccessStatus.Allowed)
			{
				return false;
			}

			return true;
		}

		public async Task<bool> CanUserConnectToMapObjectHubAsync(Guid mapId)
		{
			// Holding write access admits the user at once and skips the stream checks; otherwise
			// the same three conditions as the stream hub apply.
			if (await mapWriteAccessManager.GetWriteAccessStatusAsync(mapId, false) == MapWriteAccessStatus.Allowed)
			{
				return true;
			}
			if (!await userMapPermissionsService.CanWatchMapStreamAsync(mapId))
			{
				return false;
			}
			if (!await mapSubservice.HasStreamEnabledAsync(mapId))
			{
				return false;
			}
			var streamAccessStatus = mapStreamAccessManager.GetStreamAccessStatus(mapId);
			if (streamAccessStatus != MapStreamAccessStatus.Allowed)
			{
				return false;
			}
			return true;
		}

		public async Task<bool> CanUserConnectToCockpitMapHub(Guid missionId)
		{
			return await userMapPermissionsService.CanReadCockpitMap(missionId);
		}

		public async Task<bool> CanUserConnectToMissionMapHubAsync(Guid missionId)
		{
			return (await userMapPermissionsService.CanListMapsAsync(missionId));
		}

        public async Task<bool> CanUserConnectToTacticalMovieAsync(Guid mapId)
		{
            return await userMapPermissionsService.CanWatchMapStreamAsync(mapId);
        }

		public string GetCurrentMapStreamGroupKey(Guid mapId)
		{
			// The first request for a map creates its key, and later calls return that same key
			// until a refresh replaces it; under a race the factory may run more than once, but
			// only one value is stored.
			return mapStreamGroupKeys.GetOrAdd(mapId, a => GenerateNewGroupKey());
		}

		public void RefreshCurrentMapStreamGroupKey(Guid mapId)
		{
			// Both factories produce a new GUID, so the key is always replaced whether or not one
			// existed, and the previously issued key no longer matches.
			mapStreamGroupKeys.AddOrUpdate(mapId, a => GenerateNewGroupKey(), (b, currentKey) => GenerateNewGroupKey());
		}

		private static string GenerateNewGroupKey()
		{
			return Guid.NewGuid().ToString();
		}
	}
}
