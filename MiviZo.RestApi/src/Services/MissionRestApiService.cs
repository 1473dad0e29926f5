/*
 * Exposes missions through a REST-facing service: reading them as flat contracts, adding and
 * updating ELS missions, and merging payloads from an external logic feed into new or existing
 * missions. Reads go through GetMissionsForRestApi, which resolves an id or external id with
 * GetMissionId, builds a query scoped to the current user session, applies the optional filters
 * and projects the rows in the database. Writes fill in the map address and coordinates before the
 * mission subservice creates or edits the mission. They then apply the ELS takeover rules and, on
 * add, share the mission with departments that have shared access to external missions.
 * AddUpdateFromAPILogic settles the department, alarm keyword and RIC list first, then hands the
 * contract to Add or Update.
 */
using System.Linq.Expressions;
using Common;
using Common.Constants;
using Common.Enums.EntityEnums;
using MiviZo.MapLocatorServices.Interfaces;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using MiviZo.RestApi.Contracts.Mission;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.AppSettings.Types;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Common.Entities.Abstractions;
using Common.Logging;
using DomainServices.Security.Sessions;
using Licensing.Enums;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace MiviZo.RestApi.Services;

/// <summary>
/// Holds no state of its own; every call reads the injected repositories and settings, so results
/// follow the current database content and the current user session.
/// </summary>
public class MissionRestApiService(IAppSettingsProvider appSettingsProvider,
    IRepository<Mission> missionRepository,
    IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
    IMissionSubservice missionSubservice,
    IElsMissionService elsMissionService,
    IMissionService missionService,
    IAlarmKeywordService alarmKeywordService,
    IRepository<AlarmKeyword> alarmKeywordRepository,
    IRepository<DepartmentStation> departmentStationRepository,
    IMapLocatorService mapLocatorService,
    ISiteSettingsProvider siteSettingsProvider,
    ILogger logger,
    IUserSessionManager userSessionManager,
    IMissionShareService missionShareService,
    IUsersDepartmentsSubservice usersDepartmentsSubservice,
    IMissionQueryingService missionQueryingService,
    IGetMissionQueryContractCreator getMissionQueryContractCreator,
    ILicenseManager licenseManager) : IMissionRestApiService
{
    /// <summary>
    /// Returns every mission visible to the current user that matches the filter, or the default
    /// REST categories when the filter gives none.
    /// </summary>
    public async Task<List<MissionRestApiContract>> Get(MissionFilterModel filterModel)
    {
        return await GetMissionsForRestApi(filterModel: filterModel);
    }

    /// <summary>
    /// Returns null when the external id matches no mission; for a taken-over ELS mission, the
    /// lookup goes through GetMissionId's takeover branch.
    /// </summary>
    public async Task<MissionRestApiContract> GetByExternalId(string externalId)
    {
        return (await GetMissionsForRestApi(externalId: externalId)).FirstOrDefault();
    }

    /// <summary>
    /// Returns null when nothing is found; throws InvalidOperationException while the ELS mission
    /// is being taken over.
    /// </summary>
    public async Task<MissionRestApiContract> Get(Guid id)
    {
        return (await GetMissionsForRestApi(id)).FirstOrDefault();
    }

    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> Add(MissionRestApiContract contract)
    {
        // Validation throws instead of returning a failed result, so callers get an exception for
        // an unknown department or a Finished state without lock and end date.
        ValidateMissionContract(contract);

        if (contract.MissionCategory != MissionCategoryEnum.Els)
        {
            return new AddOperationResultContract(Guid.Empty, false, "MissionCategory must be ELS");
        }

        if (contract.MissionType == null)
        {
            return new AddOperationResultContract(Guid.Empty, false, "MissionType is required");
        }

        // The default department is written back to the contract before the DTO is built, so
        // FromContract and CreateMission both see it; it stays null when no department is flagged
        // as external mission owner.
        var mainDepartmentStationId = contract.MainDepartmentStationId;
        if (mainDepartmentStationId == null)
        {
            contract.MainDepartmentStationId = mainDepartmentStationId = await GetExternalMissionOwnerDepartmentId();
        }

        var addEditMissionDto = AddEditMissionDto.FromContract(contract);

        var elsCleanerSettings = await appSettingsProvider.GetValueAsync(x => x.ElsCleanerSettings);

        // A mission rejected by the cleaner settings still reports success, with Guid.Empty as its
        // id, so the sender sees no error.
        if(!CheckMissionForElsCleaner(elsCleanerSettings, contract))
        {
            logger.Info($"Cannot Add Or Update Mission Based On Els Cleaner Settings ExternalId: {contract.ExternalId}, StartDate: {contract.StartDate}");
            return new AddOperationResultContract(Guid.Empty, true, "Cannot Add Or Update Mission Based On Els Cleaner Settings");
        }

        // The address string must exist before geocoding, because UpdateMissionMapLocation only
        // geocodes a non-empty MapAddress.
        UpdateMissionMapAddress(addEditMissionDto);
        await UpdateMissionMapLocation(addEditMissionDto);
        var missionInfo = await missionSubservice.CreateMission(addEditMissionDto, contract.MainDepartmentStationId);
        // Takeover runs after creation, because CheckAndTakeOverAutomaticly reloads the mission by
        // its new id.
        await CheckAndTakeOverAutomaticly(missionInfo.Id, contract);

        // Every department with SharedAccessToExternalMissions gets full access to the new mission
        // in one share update; nothing is shared when no department has the flag.
        var accesibleDepartmentIds = await departmentStationRepository.GetAll().Where(o => o.SharedAccessToExternalMissions).Select(o => o.Id).ToListAsync();

        if (accesibleDepartmentIds.Any())
        {
            var missionShareDepartmentValues = new List<MissionShareDepartmentValueContract>();

            foreach (var depId in accesibleDepartmentIds)
            {
                // Skips a department id that is already in the list, so each department appears
                // once in the share input.
                if (!missionShareDepartmentValues.Any(a => a.DepartmentStationId == depId))
                {
                    missionShareDepartmentValues.Add(new MissionShareDepartmentValueContract
                    {
                        DepartmentStationId = depId,
                        HasFullAccess = true
                    });
                }
            }

            var missionShareFormInput = new MissionShareFormInputContract()
            {
                DepartmentValues = missionShareDepartmentValues,
                MissionId = missionInfo.Id
            };

            await missionShareService.Update(missionShareFormInput, DateTime.UtcNow);
        }

        return new AddOperationResultContract(missionInfo.Id, true, "");
    }

    /// <summary>
    /// Fills coordinates from the map address through the site's geocode locator when either
    /// coordinate is missing; existing coordinate pairs are never overwritten.
    /// </summary>
    private async Task UpdateMissionMapLocation(AddEditMissionDto missionDto)
    {
        if (missionDto.MapLongitude.HasValue && missionDto.MapLatitude.HasValue)
            return;
        
        try
        {
            if (!missionDto.MapAddress.IsNullOrEmpty())
            {
                var locatorSettings = await GetGeocodeLocatorSettings();
                var geoMapAddress = await mapLocatorService.GetMapLocationFromAddressText(locatorSettings.GeocodeLocatorUrl, missionDto.MapAddress);
                if (geoMapAddress != null)
                {
                    missionDto.MapLongitude = geoMapAddress.Longitude;
                    missionDto.MapLatitude = geoMapAddress.Latitude;
                }
            }
        }
        catch (Exception e)
        {
            // Geocoding errors are logged and swallowed, so the mission is still saved, just
            // without coordinates.
            logger.Error(e, $"Problems with geocoding an address: {missionDto.MapAddress}, externalId: {missionDto.ExternalId}");
        }
    }

    /// <summary>
    /// Takes an ELS mission over only if the contract asks for it, it is not a Test mission, the
    /// license organization is not POLICE, and the stored mission is still ELS and not yet taken
    /// over.
    /// </summary>
    private async Task CheckAndTakeOverAutomaticly(Guid id, MissionRestApiContract contract)
    {
        if (!contract.IsElsTakenover)
        {
            return;
        }

        if (contract.ElsMissionType == ElsMissionTypeEnum.Test)
        {
            return;
        }

        var license = await licenseManager.GetLicense();

        if (license.Organization == OrganizationEnum.POLICE)
        {
            return;
        }

        // Single throws if the id matches no mission, so callers must pass an id that has already
        // been saved.
        var mission = missionRepository.GetAll().Single(o => o.Id == id);

        if (mission.IsElsTakenover || mission.MissionCategory != MissionCategoryEnum.Els)
        {
            return;
        }

        await elsMissionService.Takeover(id);
    }

    /// <summary>
    /// The geocode locator URL comes from the ArcGIS site settings.
    /// </summary>
    private async Task<GetGeocodeLocatorSettingContract> GetGeocodeLocatorSettings()
    {
        var arcgisSettings = await siteSettingsProvider.GetValueAsync(x => x.ArcgisSettings);
        return new GetGeocodeLocatorSettingContract(arcgisSettings);
    }

    /// <summary>
    /// Builds MapAddress only when it is empty and a city is known; parts that are empty are left
    /// out along with their separators.
    /// </summary>
    private void UpdateMissionMapAddress(AddEditMissionDto missionDto)
    {
        if (missionDto.MapAddress.IsNullOrEmpty() && !missionDto.City.IsNullOrEmpty())
        {
            // For Street "Main", StreetNumber "5", PostalCode "12345" and City "Town" the result
            // is "Main 5, 12345, Town"; a street number without a street is dropped, giving
            // "12345, Town".
            var streetNumberAndSpace = !missionDto.StreetNumber.IsNullOrEmpty() ? " " + missionDto.StreetNumber : string.Empty;
            var streetWithComma = !missionDto.Street.IsNullOrEmpty() ? missionDto.Street + streetNumberAndSpace + ", " : string.Empty;
            var postalCodeWithComma = !missionDto.PostalCode.IsNullOrEmpty() ? missionDto.PostalCode + ", " : string.Empty;

            var mapAddress = streetWithComma + postalCodeWithComma + missionDto.City;
            missionDto.MapAddress = mapAddress;
        }
    }

    public async Task<OperationResultContract> Update(Guid id, MissionRestApiContract contract)
    {
        // Users with read-only access get a failed result before any validation or write happens.
        if (!await missionService.CanEditMission(id))
        {
            return new OperationResultContract(false, "You have only read-only access to mission and you cannot change it's data.");
        }

        ValidateMissionContract(contract);

        var missionEntity = missionRepository.GetSingleById(id);

        // missioncategory should not be changed, add edit dto uses it when updating mission
        contract.MissionCategory = missionEntity.MissionCategory;
        
        if (!contract.MissionType.HasValue)
        {
            // missiontype can be null, we can add edit mission dto based on entity values
            contract.MissionType = missionEntity.MissionType;
        }

        var missionDto = AddEditMissionDto.FromContract(contract);
        missionDto.Id = id;

        UpdateMissionMapAddress(missionDto);
        await UpdateMissionMapLocation(missionDto);

        // The edit runs before the takeover steps, so they act on the saved state.
        var result = await missionSubservice.EditMission(missionDto, contract.MainDepartmentStationId, true);
        // For a taken-over ELS mission this can re-run Update on a different mission id; see
        // UpdateMissionTakeOver.
        await UpdateMissionTakeOver(id, contract);
        await CheckAndTakeOverAutomaticly(id, contract);
        
        // A delete date soft-deletes the mission after the edit, and the delete result replaces
        // the edit result.
        if (contract.DeleteDate.HasValue)
        {
            result = await missionService.DeleteSingle(id, contract.DeleteDate.Value);
        }

        return result;
    }

    /// <summary>
    /// When the requested id resolves to a different mission, the same payload is applied there as
    /// a regular mission. ExternalId and the takeover flag are cleared first so the target keeps
    /// its own identity; otherwise it returns a default result.
    /// </summary>
    public async Task<OperationResultContract> UpdateMissionTakeOver(Guid id, MissionRestApiContract contract)
    {
        if (contract.MissionCategory == MissionCategoryEnum.Els)
        {
            var missionTakeOverId = GetMissionId(id);

            if (missionTakeOverId.HasValue && missionTakeOverId.Value != id)
            {
                contract.ExternalId = null;
                contract.MissionCategory = MissionCategoryEnum.Mission;
                contract.IsElsTakenover = false;
                return await Update(missionTakeOverId.Value, contract);
            }
        }

        return new OperationResultContract();
    }

    /// <summary>
    /// Accepts either an id, an external id or a filter model; a given but unresolved id or
    /// external id yields an empty list rather than all missions.
    /// </summary>
    private async Task<List<MissionRestApiContract>> GetMissionsForRestApi(Guid? id = null, string externalId = null, MissionFilterModel filterModel = null)
    {
        if (id.HasValue || !string.IsNullOrEmpty(externalId))
        {
            // The resolved id can differ from the requested one for taken-over ELS missions, and
            // this throws while a takeover is in progress.
            id = GetMissionId(id, externalId);
            
            if (!id.HasValue)
            {
                return [];
            }
        }

        var userSessionContract = await userSessionManager.GetCurrentUserSession();

        var missionSearchContract = new GetMissionSearchContract()
        {
            Filters = new GetMissionSearchContract.GetMissionSearchFilter()
            {
                // if missionCategory is given, we get missions for only one category (used for Els and there is no ordinary missions in that endpoint). If not, we get what we want by default
                MissionCategory = filterModel?.MissionCategory == null ? MissionCategoryEnumHelper.DefaultCategoriesForRestApi : [filterModel.MissionCategory.Value]
            }
        };

        // The query contract carries the current user session, so the base query is already
        // limited to what that user may see before the filters below are added.
        var missionQueryContract = await getMissionQueryContractCreator.Create(missionSearchContract, userSessionContract, true);

        var missionQuery = await missionQueryingService.GetFilteredAndSortedQuery(missionQueryContract);

        if (id.HasValue)
        {
            missionQuery = missionQuery.Where(m => m.Id == id);
        }

        if (filterModel != null)
        {
            if (filterModel.IsDisabled.HasValue)
            {
                // IsDisabled true keeps soft-deleted missions (DeleteDate set), false keeps the
                // others.
                missionQuery = missionQuery.Where(s => s.DeleteDate.HasValue == filterModel.IsDisabled);
            }

            if (filterModel.IsLocked.HasValue)
            {
                missionQuery = missionQuery.Where(s => s.IsLocked == filterModel.IsLocked);
            }

            if (filterModel.ELS.HasValue)
            {
                // ELS true keeps only ELS missions; false keeps every other category.
                missionQuery = filterModel.ELS.Value ? missionQuery.Where(s => s.MissionCategory == MissionCategoryEnum.Els) : missionQuery.Where(s => s.MissionCategory != MissionCategoryEnum.Els);
            }

            if (filterModel.IsTakenOver.HasValue)
            {
                missionQuery = missionQuery.Where(s => s.IsElsTakenover == filterModel.IsTakenOver);
            }

            if (filterModel.HasEndDate.HasValue)
            {
                missionQuery = missionQuery.Where(s => s.EndDate.HasValue == filterModel.HasEndDate);
            }
            
            if (filterModel.StartDateMin.HasValue)
            {
                missionQuery = missionQuery.Where(s => s.StartDate >= filterModel.StartDateMin.Value);
            }

            if (filterModel.DateModifiedAfter.HasValue)
            {
                missionQuery = missionQuery.Where(s => s.DateModified >= filterModel.DateModifiedAfter.Value);
            }
            
            if (filterModel.MissionCategory.HasValue)
            {
                // The category is compared as int on both sides, on top of the category already
                // set in the search contract.
                missionQuery = missionQuery.Where(s => (int)s.MissionCategory == (int)filterModel.MissionCategory.Value);
            }
            
            if (filterModel.MainDepartmentStationId.HasValue)
            {
                missionQuery = missionQuery.Where(s => s.MainDepartmentStationId == filterModel.MainDepartmentStationId.Value);
            }

            if (!filterModel.DispatchNumber.IsNullOrEmpty())
            {
                // Substring match on the dispatch number; missions without one never match.
                missionQuery = missionQuery.Where(s => s.DispatchNumber != null && s.DispatchNumber.Contains(filterModel.DispatchNumber));
            }
        }

        // The projection is translated by Entity Framework Core, so navigation properties such as
        // District, Priority and LockedByUser are read in the same query without loading entities.
        var query = missionQuery
            .Select(mission => new MissionRestApiContract
            {
                AlarmDefinition = mission.AlarmDefinition,
                AlarmDetail = mission.AlarmDetail,
                AlarmKeyword = mission.AlarmKeyword,
                City = mission.City,
                DeleteDate = mission.DeleteDate,
                Description = mission.Description,
                DispatchNumber = mission.DispatchNumber,
                DistrictName = mission.District.Name,
                EndDate = mission.EndDate,
                ExternalTimestamp = mission.ExternalTimestamp,
                DateModified = (DateTime?)mission.DateModified,
                ExternalYear = mission.ExternalYear,
                ExternalYearId = mission.ExternalYearId,
                Id = mission.Id,
                IsElsTakenover = mission.IsElsTakenover,
                IsLocked = mission.IsLocked,
                LockDate = mission.LockDate,
                MainDepartmentStationId = mission.MainDepartmentStationId,
                MapAddress = mission.MapAddress,
                MapLatitude = mission.MapLatitude,
                MapLongitude = mission.MapLongitude,
                MissionCategory = mission.MissionCategory,
                MissionType = mission.MissionType,
                ObjectId = mission.ObjectId,
                ObjectName = mission.ObjectName,
                StartDate = mission.StartDate,
                Street = mission.Street,
                StreetNumber = mission.StreetNumber,
                PostCode = mission.PostCode,
                Municipality = mission.Municipality,
                Country = mission.Country,
                Region = mission.Region,
                AdditionalInformation = mission.AdditionalInformation,
                MissionState = mission.MissionState,
                ParentMissionId = mission.ParentMissionId,
                ReporterContactPerson = mission.ReporterContactPerson,
                PriorityName = mission.Priority != null ? mission.Priority.Name : string.Empty,
                LockedByUser = mission.LockedByUser != null ? mission.LockedByUser.Name : string.Empty,
                LeadingResourceId = filterModel != null && filterModel.IncludeLeadingResourceId != null && filterModel.IncludeLeadingResourceId.Value
                            ? mission.MissionResources.Where(o => o.IsOrganogramAreaLeadingResource && (int?)o.OrganogramArea.Type == (int?)OrganogramAreaTypeEnum.Command)
                                .Select(o => (Guid?)o.ResourceId)
                                .FirstOrDefault()
                            : null,
                ExternalId = mission.ExternalId != null
                    ? mission.ExternalId
                    : mission.ElsMissionTakeOverHistories
                        .Where(o => o.IsMainElsMission)
                        .Select(o => o.Mission.ExternalId)
                        .FirstOrDefault(),
                YearId = mission.YearId,
                RIC = mission.RIC,
                ConnectIdentifier = mission.ConnectIdentifier,
                AgentType = mission.AgentType,
                ElsMissionType = mission.ElsMissionType
            });


        var result = await query.ToListAsync();

        return result;
    }

    /// <summary>
    /// Resolves a mission by id first, then by external id when the id finds nothing; returns null
    /// when neither matches or neither is given.
    /// </summary>
    private Guid? GetMissionId(Guid? id = null, string externalId = null)
    {
        if (id.HasValue || !string.IsNullOrEmpty(externalId))
        {
            Mission mission = null;

            if (id.HasValue)
            {
                mission = missionRepository.GetFirstOrDefault(o => o.Id == id.Value);
            }

            if (mission == null && !string.IsNullOrEmpty(externalId))
            {
                mission = missionRepository.GetFirstOrDefault(o => o.ExternalId == externalId);
            }

            if (mission != null)
            {
                if (mission.MissionCategory == MissionCategoryEnum.Els && mission.IsElsBeingTakenover)
                {
                    // Callers such as reads and AddUpdateFromAPILogic get this exception while the
                    // ELS mission is mid-takeover.
                    throw new InvalidOperationException("The mission is in the takeover process.");
                }
                
                if (mission.MissionCategory == MissionCategoryEnum.Els && mission.IsElsTakenover)
                {
                    // For a taken-over ELS mission, the result comes from the takeover history
                    // rows whose MissionId equals the mission's id; SingleOrDefault throws if
                    // several rows match.
                    return elsMissionTakeOverHistoryRepository.GetMany(o => o.MissionId == mission.Id).Select(o => o.MissionId).SingleOrDefault();
                }

                return mission.Id;
            }
        }

        return null;
    }

    private async Task<Guid?> GetExternalMissionOwnerDepartmentId()
    {
        var dept = await departmentStationRepository.GetAll().Where(o => o.ExternalMissionOwner).FirstOrDefaultAsync();
        return dept?.Id;
    }

    /// <summary>
    /// Enforces two preconditions: a given MainDepartmentStationId must exist, and a Finished
    /// mission must be locked and have an end date.
    /// </summary>
    private void ValidateMissionContract(MissionRestApiContract contract)
    {
        if (contract.MainDepartmentStationId.HasValue && !departmentStationRepository.Any(o => o.Id == contract.MainDepartmentStationId.Value))
        {
            throw new InvalidOperationException($"DepartmentStation with {nameof(contract.MainDepartmentStationId)}: {contract.MainDepartmentStationId} does not exists in system");
        }

        if (contract.MissionState == MissionStateEnum.Finished)
        {
            if (!contract.IsLocked || contract.EndDate == null)
            {
                throw new InvalidOperationException($"MissionState = Finished, IsLocked and EndDate are required");
            }
        }
    }

    public async Task<bool> IsExternalIdUnique(string externalId)
    {
        return !(await missionRepository.AnyAsync(o => o.ExternalId == externalId));
    }

    /// <summary>
    /// Returns true for anything other than an untaken ELS mission. With time-based cleaning
    /// enabled, it rejects missions that started earlier than DeleteAfterTimeInHours ago, 12 hours
    /// when unset.
    /// </summary>
    private bool CheckMissionForElsCleaner(ElsCleanerSettings settings, MissionRestApiContract contract)
    {
        if (contract.MissionCategory != MissionCategoryEnum.Els || contract.IsElsTakenover)
            return true;

        if (settings.BasedOnTimeEnabled)
        {
            int deleteAfterInHours = settings.DeleteAfterTimeInHours ?? 12;
            DateTime minDate;
            
            try
            {
                // With the 12-hour default at 14:00 UTC, minDate is 02:00, so a start at 01:00 is
                // rejected and one at 03:00 is accepted.
                minDate = DateTime.UtcNow.AddHours(-deleteAfterInHours);
            }
            catch (ArgumentOutOfRangeException)
            {
                // A window too large for DateTime falls back to MinValue, which lets every start
                // date pass.
                minDate = DateTime.MinValue;
            }

            return contract.StartDate >= minDate;
        }

        return true;
    }

    /// <summary>
    /// Merges an external logic payload into the mission store. It checks the cleaner settings,
    /// resolves the department, mission and alarm keyword, and adjusts the mission type, takeover
    /// flag, RIC list and lock state. Then it adds or updates, depending on whether the mission
    /// already exists.
    /// </summary>
    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> AddUpdateFromAPILogic(LogicMissionRestApiContract contract)
    {
        var elsCleanerSettings = await appSettingsProvider.GetValueAsync(x => x.ElsCleanerSettings);

        if (!CheckMissionForElsCleaner(elsCleanerSettings, contract))
        {
            logger.Info($"Cannot Add Or Update Mission Based On Els Cleaner Settings ExternalId: {contract.ExternalId}, StartDate: {contract.StartDate}");
            return new AddOperationResultContract(Guid.Empty, true, "Cannot Add Or Update Mission Based On Els Cleaner Settings");
        }

        // A department external id is resolved only when no department id is given; an unknown
        // external id fails the whole call.
        if ((contract.MainDepartmentStationId == null) && !string.IsNullOrEmpty(contract.MainDepartmentStationExternalId))
        {
            var departmentId = await departmentStationRepository
                .GetAll()
                .Where(o => o.ExternalId == contract.MainDepartmentStationExternalId)
                .Select(o => (Guid?)o.Id)
                .FirstOrDefaultAsync();

            if (departmentId == null)
            {
                return new AddOperationResultContract(Guid.Empty, false, $"MainDepartmentStationExternalId not found {contract.MainDepartmentStationExternalId}");
            }

            contract.MainDepartmentStationId = departmentId;
        }

        // Resolved before any write so that Add or Update can be chosen below; this also throws
        // while an ELS takeover is in progress.
        var missionId = GetMissionId(contract.Id, contract.ExternalId);
        AlarmKeyword alarmKeyword = null;

        if (!string.IsNullOrEmpty(contract.AlarmKeywordExternalId))
        {
            alarmKeyword = await alarmKeywordRepository.GetAll().Where(o => o.ExternalId == contract.AlarmKeywordExternalId).SingleOrDefaultAsync();
        }

        // A keyword must be found or created when either the keyword external id or the keyword
        // text is present, even if the external-id lookup above found nothing.
        var mustBeUpdated = !string.IsNullOrWhiteSpace(contract.AlarmKeywordExternalId) || !string.IsNullOrWhiteSpace(contract.AlarmKeyword);

        if (alarmKeyword == null && mustBeUpdated)
        {
            var result = await GetOrAddAlarmKeywordFromApiLogic(contract);
            // A failed keyword creation is returned as-is, and no mission is written.
            if (result.addResult != null) return result.addResult;
            alarmKeyword = result.alarmKeyword;
        }

        var missionContract = contract.GetMissionRestApiContract();

        if (alarmKeyword != null)
        {
            // The keyword's mission type is used only when the payload gives none.
            missionContract.MissionType ??= alarmKeyword.MissionType;

            if (missionContract.ElsMissionType != ElsMissionTypeEnum.Test)
            {
                var license = await licenseManager.GetLicense();
                
                if (license.Organization != OrganizationEnum.POLICE)
                {
                    // Keywords flagged ImportAsRegularMission request a takeover, which Add or
                    // Update then carries out through CheckAndTakeOverAutomaticly.
                    if (alarmKeyword.ImportAsRegularMission)
                        missionContract.IsElsTakenover = true;
                }
            }

        }

        // The RIC is merged with the stored list before the mission write, because both Add and
        // Update save the contract's RIC as given.
        missionContract.RIC = await HandleRic(missionId, missionContract);

        // An end date in the past locks the mission; a null end date never locks it.
        if (contract.EndDate < DateTime.UtcNow)
            missionContract.IsLocked = true;

        if (missionId == null)
        {
            var addResult = await Add(missionContract);
            return addResult;
        }
        else
        {
            var updateResult = await Update(missionId.Value, missionContract);
            // The update result is wrapped so both branches return the mission id along with
            // success and message.
            return new AddOperationResultContract(missionId.Value, updateResult.Success, updateResult.Message);
        }
    }

    /// <summary>
    /// Keeps RIC as a list of lowercase values stored as a JSON array that is then serialized again
    /// as a JSON string. An empty incoming RIC keeps the stored value, and a new mission, whose id
    /// query finds no row, starts a one-item list.
    /// </summary>
    private async Task<string> HandleRic(Guid? missionId, MissionRestApiContract mission)
    {
        var existingRic = await missionRepository.GetAll().Where(o => o.Id == missionId).Select(o => o.RIC).SingleOrDefaultAsync();

        if (string.IsNullOrEmpty(mission.RIC))
        {
            return existingRic;
        }

        if (existingRic == null)
        {
            // For an incoming RIC "AB1", the list ["ab1"] is serialized to the array text and then
            // to a quoted, escaped string, the same double encoding that AddRic reads back.
            var list = new List<string> { mission.RIC.ToLower() };
            var jsonArray = JsonConvert.SerializeObject(list);
            var escapedJsonArray = JsonConvert.SerializeObject(jsonArray);

            return escapedJsonArray;
        }

        var updated = AddRic(existingRic, mission.RIC);
        // A RIC already in the list gives null from AddRic, so the stored value is kept unchanged.
        return updated ?? existingRic;
    }

    /// <summary>
    /// Unwraps the two JSON layers, appends the lowercased value if it is not already present, and
    /// re-wraps both layers; it returns null for a duplicate.
    /// </summary>
    private string AddRic(string ric, string newRicAddition)
    {
        var newAddition = newRicAddition.ToLower();
        var nonFormatedArray = JsonConvert.DeserializeObject<string>(ric);
        var deserialized = JsonConvert.DeserializeObject<List<string>>(nonFormatedArray);

        if (deserialized.Contains(newAddition))
        {
            return null;
        }

        deserialized.Add(newAddition);
        var jsonArray = JsonConvert.SerializeObject(deserialized);
        var escapedJsonArray = JsonConvert.SerializeObject(jsonArray);

        return escapedJsonArray;
    }

    /// <summary>
    /// Returns either a keyword or a failed add result, never both. An existing keyword is matched
    /// by keyword text, and also by name when an alarm definition is given; the most recently
    /// modified match wins.
    /// </summary>
    private async Task<(AlarmKeyword alarmKeyword, AddOperationResultContract addResult)> GetOrAddAlarmKeywordFromApiLogic(LogicMissionRestApiContract contract)
    {
        var alarmKeyword = string.IsNullOrEmpty(contract.AlarmDefinition)
            ? await alarmKeywordRepository.GetAll().Where(o => o.Keyword == contract.AlarmKeyword).OrderByDescending(o => o.DateModified).FirstOrDefaultAsync()
            : await alarmKeywordRepository.GetAll().Where(o => o.Keyword == contract.AlarmKeyword && o.Name == contract.AlarmDefinition).OrderByDescending(o => o.DateModified).FirstOrDefaultAsync();

        if (alarmKeyword != null) return (alarmKeyword, null);

        if (!contract.MissionType.HasValue)
        {
            // A keyword can only be created with a mission type, so a missing one throws instead
            // of returning a failed result.
            throw new InvalidOperationException("MissionType is required");
        }

        if (string.IsNullOrEmpty(contract.AlarmKeywordExternalId))
        {
            // The keyword text doubles as external id when none is given, so the reload below can
            // find the new keyword.
            contract.AlarmKeywordExternalId = contract.AlarmKeyword;
        }

        var addResult = await alarmKeywordService.Add(new FormAlarmKeywordInputContract()
        {
            ExternalId = contract.AlarmKeywordExternalId,
            Keyword = contract.AlarmKeyword,
            Name = !string.IsNullOrEmpty(contract.AlarmDefinition) ? contract.AlarmDefinition : contract.AlarmKeyword,
            ImportAsRegularMission = contract.AlarmKeywordImportAsRegularMission,
            MissionType = contract.MissionType.Value,
            ShowInELS = contract.AlarmKeywordShowInELS,
            IsLifeInDanger = contract.AlarmKeywordIsLifeInDanger
        });

        if (!addResult.Success)
        {
            return (null, addResult);
        }

        // Reloads the keyword by its external id; SingleAsync throws if none or more than one
        // keyword has that id.
        alarmKeyword = await alarmKeywordRepository.GetAll().Where(o => o.ExternalId == contract.AlarmKeywordExternalId).SingleAsync();
        return (alarmKeyword, null);
    }
}
