/*
 * Checks the concurrent-user limits (CUL) in the current license for three areas: scenario work,
 * map (geomap) editing and object management. Each check counts other users from the client's live
 * session list and treats the limit as used up once that count reaches the license value. Map
 * checks also use the map-session manager to find which users are editing maps at a site. They
 * look up the map's mission type and category, caching them for a short time, to decide whether
 * the scenario or the geomap limit applies.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Security;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Security.Licenses;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Licensing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Distributed;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;


namespace DomainServices.Services.Security.Licenses
{
    internal class LicenseCulVerificationService : ILicenseCulVerificationService
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly ISecurityContextProvider securityContextProvider;
        private readonly ILicenseManager licenseManager;
        private readonly IMapSessionManager mapSessionManager;

        private readonly IRepository<Map> mapRepository;
        private readonly IDistributedCache cache;

        private readonly IRepository<User> userRepository;

        /// <summary>
        /// Maps whose mission has one of these categories are checked against ScenarioCul instead
        /// of GeomapCul, as are Training missions.
        /// </summary>
        private static readonly MissionCategoryEnum[] missionCategoriesToUseScenarionCulInstedOfGeomapCul = new[] { MissionCategoryEnum.Simulation, MissionCategoryEnum.SimulationTemplate, };
        /// <summary>
        /// Sliding expiration for the cached mission type and category; each read within the window
        /// extends the entry.
        /// </summary>
        private const int MissionCategoryCacheExpirationInSeconds = 60;

        public LicenseCulVerificationService(
             IUserSessionManager userSessionManager,
             ILicenseManager licenseManager,
             ISecurityContextProvider securityContextProvider,
             IMapSessionManager mapSessionManager,
             IRepository<Map> mapRepository,
             IDistributedCache cache,
             IRepository<User> userRepository)
        {
            this.userSessionManager = userSessionManager;
            this.licenseManager = licenseManager;
            this.securityContextProvider = securityContextProvider;
            this.mapSessionManager = mapSessionManager;
            this.mapRepository = mapRepository;
            this.cache = cache;
            this.userRepository = userRepository;
        }

        /// <summary>
        /// Only HQ and PD users are limited; any other user type always passes. A missing license
        /// counts as fully used, while a license with no ScenarioCul means no limit.
        /// </summary>
        public async Task<bool> IsLicenseScenarioCulEntirelyUsed(TypeOfUserEnum typeOfUser, License userLicense, Guid siteId, Guid userId)
        {
            TypeOfUserEnum?[] userTypesToVerify = new TypeOfUserEnum?[] { TypeOfUserEnum.HQ, TypeOfUserEnum.PD };

            if (!userTypesToVerify.Contains(typeOfUser))
            {
                return false;
            }

            if (userLicense is null)
            {
                return true;
            }

            if (userLicense.ScenarioCul is null)
            {
                return false;
            }

            // Sessions are read under the given site's claims, because the caller may not yet have
            // its own session context; the impersonation ends when the method returns.
            var claimContract = new ClaimsWithSiteIdContract { SiteId = siteId };
            using var t = this.securityContextProvider.Impersonate(claimContract);
            // This counts session entries, not distinct user ids, and leaves out the user being
            // checked. For example, with ScenarioCul 3 and three other HQ or PD sessions, the
            // result is true.
            var numberOfLoggedUsers = (await this.userSessionManager.GetUsersSessionsForCurrentClient())
                        .Count(x => userTypesToVerify.Contains(x.UserType) && x.UserId != userId);

            return numberOfLoggedUsers >= userLicense.ScenarioCul.Value;
        }

        /// <summary>
        /// Throws a translated validation error that carries the limit value when the geomap or
        /// scenario limit is reached. Otherwise it returns quietly. A null flag counts as false.
        /// </summary>
        public async Task ValidateLicenseGeomapCul(Guid mapId, bool? excludeThisMapFromCheck = false)
        {
            LicenseGeomapCulValidationResultContract result = await this.IsLicenseGeomapCulEntirelyUsed(mapId, excludeThisMapFromCheck);

            if (result.IsCulEntirelyUsed)
            {
                // If the license has no limit, Cul is null and the placeholder value is null; this
                // only happens if the limit was not reached.
                throw new ValidationErrorException(new ValidationError
                {
                    ClientMessage = new TranslatedClientMessage(
                        "Error_LicenseGeomapCulExceeded",
                        new Dictionary<string, string> { { "licenseGeomapCul", result.Cul?.ToString() } })
                });
            }
        }

        /// <summary>
        /// Leaves out the editors of the target map, so the user currently holding it does not
        /// count against the user taking it over. It reports the result instead of throwing.
        /// </summary>
        public async Task<TranslatedOperationResultContract> CanTakeOverMap(Guid mapId)
        {
            LicenseGeomapCulValidationResultContract result = await this.IsLicenseGeomapCulEntirelyUsed(mapId, excludeThisMapFromCheck: true);

            return result.IsCulEntirelyUsed
                ? new TranslatedOperationResultContract(
                    success: false,
                    new TranslatedClientMessage(
                        "Error_LicenseGeomapCulExceeded",
                        new Dictionary<string, string> { { "licenseGeomapCul", result.Cul?.ToString() } }))
                : new TranslatedOperationResultContract();
        }

        /// <summary>
        /// The limit is ObjectManagementCul, or ScenarioCul when that is null. Users other than HQ
        /// and PD, and licenses with neither value, get a not-used result that still reports the
        /// limit.
        /// </summary>
        public async Task<ObjectManagementCulVerificationResultContract> IsLicenseObjectManagementCulEntirelyUsed()
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var userLicense = await this.licenseManager.GetLicense();
            TypeOfUserEnum?[] userTypesToVerify = new TypeOfUserEnum?[] { TypeOfUserEnum.HQ, TypeOfUserEnum.PD };
            var cul = userLicense?.ObjectManagementCul ?? userLicense?.ScenarioCul;

            if (userTypesToVerify.Contains(currentUserSession.UserType))
            {
                // A HQ or PD session without a site cannot be tied to a client license, so it is
                // rejected as unauthorized.
                if (currentUserSession.SiteId is null)
                {
                    throw new UnauthorizedAccessException();
                }

                if (userLicense is null)
                {
                    throw new ValidationErrorException(new ValidationError
                    {
                        ClientMessage = new TranslatedClientMessage(
                       "LicenseVerificationResultEnum_NoLicenseFile")
                    });
                }
                else if (cul is not null)
                {
                    var loggedUsers = await this.userSessionManager.GetUsersSessionsForCurrentClient();
                    // Only other HQ or PD users whose last module was object management take a
                    // seat. For example, with a limit of 2 and two such users, the result is true.
                    var numberOfLoggedUsers = loggedUsers
                        .Where(x => x.UserId != currentUserSession.UserId && userTypesToVerify.Contains(x.UserType) && x.LastUsedModule == ApplicationModuleEnum.ObjectManagement)
                        .Count();

                    return numberOfLoggedUsers >= cul
                        ? new ObjectManagementCulVerificationResultContract(true, cul)
                        : new ObjectManagementCulVerificationResultContract(false, cul);
                }
            }
            return new ObjectManagementCulVerificationResultContract(false, cul);
        }

        /// <summary>
        /// The key holds the return type's name, not the property's name. Each property read
        /// through GetMapMissionProperty must therefore have a distinct type, or two properties on
        /// one map would share one cache entry.
        /// </summary>
        private string GetMapMissionPropertyCacheKey(Guid mapId, string propertyName) => $"{nameof(LicenseCulVerificationService)}_{propertyName}_{mapId}";

        /// <summary>
        /// Lists other logged-in users who are editing maps at the current site, one entry per
        /// user, with the map and mission data used in the limit message.
        /// </summary>
        public async Task<List<GeomapCulUserContract>> GetGeomapCulUsers()
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();

            if (currentUserSession.SiteId is null)
            {
                throw new UnauthorizedAccessException();
            }

            var mapEditors = this.mapSessionManager.GetEditedMaps(currentUserSession.SiteId.Value);
            var loggedUserIds = (await userSessionManager.GetUsersSessionsForCurrentClient())
                .Where(x => x.UserId != currentUserSession.UserId)
                .Select(x => x.UserId)
                .ToHashSet();

            // A user editing several maps is listed once, under the first edited map the manager
            // returns.
            var geomapCulUsers = mapEditors
                .Where(x => x.CurrentUserId != currentUserSession.UserId && loggedUserIds.Contains(x.CurrentUserId))
                .GroupBy(x => x.CurrentUserId)
                .Select(x => x.First())
                .ToList();


            if (!geomapCulUsers.Any())
            {
                return new();
            }

            var mapIds = geomapCulUsers.Select(x => x.MapId).Distinct().ToList();
            var userIds = geomapCulUsers.Select(x => x.CurrentUserId).Distinct().ToList();

            // Deleted maps are filtered out here. Their entries then get null map names, an empty
            // mission id and no display name, instead of being dropped.
            var mapList = await this.mapRepository.GetMany(m => mapIds.Contains(m.Id) && m.DeleteDate == null)
                .Select(m => new { m.Id, m.Name, m.MissionId, m.Mission.StartDate, m.Mission.GlobalYearId })
                .ToListAsync();
            // Maps and users are each loaded in one query, then matched through dictionaries
            // instead of one lookup per editor.
            var userList = await this.userRepository.GetMany(u => userIds.Contains(u.Id))
                .Select(u => new { u.Id, u.Name })
                .ToListAsync();

            var mapDict = mapList.ToDictionary(m => m.Id);
            var userDict = userList.ToDictionary(u => u.Id);

            return geomapCulUsers
                .Select(x =>
                {
                    mapDict.TryGetValue(x.MapId, out var missionData);
                    userDict.TryGetValue(x.CurrentUserId, out var userData);

                    return new GeomapCulUserContract
                    {
                        UserId = x.CurrentUserId,
                        UserName = userData?.Name,
                        MapId = x.MapId,
                        MapName = missionData?.Name,
                        MissionId = missionData?.MissionId ?? Guid.Empty,
                        MissionDisplayName = missionData is null ? null : $"{missionData.StartDate.Year} - {missionData.GlobalYearId}",
                    };
                }).ToList();
        }

        /// <summary>
        /// Mission type and category are read before the session and license checks, so they hit
        /// the cache or the database even when the call later throws.
        /// </summary>
        private async Task<LicenseGeomapCulValidationResultContract> IsLicenseGeomapCulEntirelyUsed(Guid mapId, bool? excludeThisMapFromCheck = false)
        {
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            var userLicense = await this.licenseManager.GetLicense();

            var missionCategory = await GetMapMissionProperty(mapId, m => m.Mission.MissionCategory);
            var missionType = await GetMapMissionProperty(mapId, m => m.Mission.MissionType);

            // Training missions, and missions in the simulation categories, use ScenarioCul. All
            // other maps use GeomapCul. A null limit means no restriction.
            int? culValue =
                (missionType.HasValue && missionType.Value == MissionTypeEnum.Training)
                    || (missionCategory.HasValue
                    && missionCategoriesToUseScenarionCulInstedOfGeomapCul.Contains(missionCategory.Value))
                    ? userLicense?.ScenarioCul
                    : userLicense?.GeomapCul;


            if (currentUserSession.SiteId is null)
            {
                throw new UnauthorizedAccessException();
            }

            if (userLicense is null)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    ClientMessage = new TranslatedClientMessage(
                      "LicenseVerificationResultEnum_NoLicenseFile")
                });
            }

            if (culValue is not null)
            {
                var editedMaps = this.mapSessionManager.GetEditedMaps(currentUserSession.SiteId.Value);

                // Only an explicit true removes the target map's editors; null behaves like false.
                if (excludeThisMapFromCheck == true)
                {
                    editedMaps = editedMaps.Where(x => x.MapId != mapId);
                }

                var idsOfMapEditors = editedMaps.Select(x => x.CurrentUserId).Distinct();

                var idsOfLoggedUsers = (await userSessionManager.GetUsersSessionsForCurrentClient())
                .Select(x => x.UserId);

                // Counts distinct logged-in users other than the caller who are editing any map at
                // the site. For example, with GeomapCul 2 and two other users each editing a map,
                // 2 >= 2 means the limit is used up.
                var numberOfLoggedUsers = idsOfLoggedUsers
                    .Where(id => id != currentUserSession.UserId && idsOfMapEditors.Contains(id))
                    .Distinct()
                    .Count();

                if (numberOfLoggedUsers >= culValue)
                {
                    return new LicenseGeomapCulValidationResultContract
                    {
                        IsCulEntirelyUsed = true,
                        Cul = culValue,
                    };
                }
            }

            return new LicenseGeomapCulValidationResultContract
            {
                IsCulEntirelyUsed = false,
                Cul = culValue,
            };
        }

        /// <summary>
        /// Values are cached as a 4-byte int, so T must be an int or an int-backed enum. The casts
        /// through object unbox only to that exact representation.
        /// </summary>
        private async Task<T?> GetMapMissionProperty<T>(Guid mapId, Expression<Func<Map, T>> expression)
             where T : struct, IConvertible
        {
            var cacheKey = this.GetMapMissionPropertyCacheKey(mapId, expression.ReturnType.Name);
            var cachedValue = await this.cache.GetAsync(cacheKey);

            T? mapMissionPropertyValue;
            if (cachedValue != null)
            {
                var intValue = BitConverter.ToInt32(cachedValue);
                // A cached zero or negative value gives default(T), the zero value of the enum,
                // never null.
                mapMissionPropertyValue = intValue <= 0 ? default(T) : (T)(object)intValue;
            }
            else
            {
                // If no map has this id, FirstOrDefaultAsync returns default(T) for the projected
                // value type. That value is then cached as 0 like any other value.
                mapMissionPropertyValue = await this.mapRepository.GetMany(x => x.Id == mapId)
                    .Select(expression)
                    .FirstOrDefaultAsync();

                await this.cache.SetAsync(cacheKey, BitConverter.GetBytes((int)(object)mapMissionPropertyValue), new DistributedCacheEntryOptions
                {
                    SlidingExpiration = TimeSpan.FromSeconds(MissionCategoryCacheExpirationInSeconds)
                });
            }

            return mapMissionPropertyValue;
        }
    }
}
