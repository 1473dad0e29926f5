/*
 * Restores soft-deleted missions, permanently purges missions, creates missions from user input,
 * synchronization events and ELS data, and reads a mission, its selectable roles and its form
 * data. Restore and purge calls first run ValidateIsAdmin, except the multi-mission purge, which
 * turns the check off. Restores clear DeleteDate, stamp DateModified, save, then notify clients,
 * publish an undelete event and try a synchronization run. Most creation goes through
 * _missionSubservice.CreateMission with the caller's department station, while AddNewElsMission
 * looks up ExternalId first so a repeated ELS mission is edited rather than duplicated.
 */
using System.Linq.Expressions;
using Common;
using Common.Attributes;
using MiviZo.Infrastructure.UserSession.Interfaces;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Interfaces;
using Common.Logging;
using Common.Roles;
using Contracts.Common;
using Contracts.Import;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Administration.Users;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Dto;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Missions;
using DomainServices.Dto.Reports;
using DomainServices.Dto.Synchronization;
using DomainServices.Dto.Synchronization.Mission;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Reports;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Services.Missions;
using DomainServices.Settings.Core;
using DomainServices.Settings.Sites;
using Dto;
using Dto.Missions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using NLog.Common;
using NLog.Conditions;
using Services.HostedServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Missions;

namespace DomainServices.Services.Missions;

internal partial class MissionService : IMissionService,
    IExportableEntityService<MissionFormImportInputContract>,
    IImportableEntityService<MissionFormImportInputContract>,
    IUniqueEntityService,
    IAddableEntityService<MissionFormImportInputContract>,
    IEditableEntityService<MissionFormImportInputContract>
{
    /// <summary>
    /// Restores one soft-deleted mission by clearing DeleteDate. A caller may pass dateModified to
    /// reuse a known timestamp; otherwise UTC now is used. It saves first, then notifies clients,
    /// publishes the undelete event and tries a synchronization run for the mission.
    /// </summary>
    public async Task<OperationResultContract> UndeleteSingle(Guid id, DateTime? dateModified = null)
    {
        ValidateIsAdmin();
        var mission = _missionRepository.GetSingleById(id);

        // The same value is written to DateModified and sent in the undelete event, so the stored
        // entity and the published event carry matching timestamps.
        var modified = dateModified ?? DateTime.UtcNow;

        mission.DeleteDate = null;
        mission.DateModified = modified;

        _missionRepository.Update(mission);

        await _missionChangeClientNotifier.Notify(new MissionChangeEvent()
        {
            ActionType = ActionTypeEnum.Update,
            MissionIds = new List<Guid> { id }
        });

        await _missionSynchronizationSubservice.PublishUnDeleteMissionEvent(mission.Id, mission.SiteId, modified);
        await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);

        return new OperationResultContract(true, string.Empty);
    }

    /// <summary>
    /// Bulk version of UndeleteSingle. Only ids that match a mission are loaded, so unknown ids
    /// have no effect. An empty Ids list updates nothing and still returns success.
    /// </summary>
    public async Task<OperationResultContract> UndeleteMany(ListIdsContract undeleteMissionContract, DateTime? dateModified = null)
    {
        ValidateIsAdmin();

        var missions = _missionRepository.GetMany(a => undeleteMissionContract.Ids.Contains(a.Id));

        var modified = dateModified ?? DateTime.UtcNow;

        // Passing null clears DeleteDate on every loaded mission, which is what marks them as
        // restored.
        SetDeleteDate(missions, null);

        foreach (var mission in missions)
        {
            mission.DateModified = modified;
        }

        // All missions are saved in one UpdateRange before any event goes out, so listeners never
        // see a restored mission that is not yet stored.
        _missionRepository.UpdateRange(missions);

        // Events are per mission: each one gets its own undelete event, its own client
        // notification with a one-element MissionIds list, and its own synchronization attempt.
        foreach (var mission in missions)
        {
            await _missionSynchronizationSubservice.PublishUnDeleteMissionEvent(mission.Id, mission.SiteId, modified);

            await _missionChangeClientNotifier.Notify(new MissionChangeEvent()
            {
                ActionType = ActionTypeEnum.Update,
                MissionIds = new List<Guid> { mission.Id }
            });

            await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);
        }

        return new OperationResultContract(true, string.Empty);
    }

    /// <summary>
    /// Builds the list of roles the current user may choose for a mission, sorted by name. Each
    /// entry records whether it is the user's main role, whether the session already has it active,
    /// whether another user holds it in this mission, and the names of everyone who holds it there.
    /// </summary>
    public async Task<List<GetMissionRoleListContract>> GetActiveRoleListForMission(Guid missionId)
    {
        var currentUserSession = await _userSessionManager.GetCurrentUserSession();
        var currentUserRoleIds = currentUserSession.ActiveRoles.Select(r => r.RoleId).ToList();
        var activeRolesInMission = await _userSessionManager.GetCurrentDepartmentActiveRolesInMission(missionId);
        var allRoles = await GetAllowedRoles(currentUserSession);

        var missionRoles = new List<GetMissionRoleListContract>();
        var mainRoleId = await GetMainRoleId(currentUserSession);
        var userIds = activeRolesInMission.Select(r => r.UserId).ToList();
        var userNames = await _userService.GetNames(userIds);

        foreach (var role in allRoles)
        {
            var roleFunctions = role.Functions;
            // A session without a ResourceId only sees roles that have the CreatingMissions
            // function.
            if (currentUserSession.ResourceId == null && !roleFunctions.HasFlag(RoleFunctionEnum.CreatingMissions)) continue;
            // A session with a ResourceId only sees roles that have the ResourceRole function.
            // These two checks split the role list between station users and resource users.
            if (currentUserSession.ResourceId != null && !roleFunctions.HasFlag(RoleFunctionEnum.ResourceRole)) continue;

            var isMultipleLoginRole = roleFunctions.HasFlag(RoleFunctionEnum.MultipleLogin);
            // The current user's own entry is excluded, so a role held only by this user does not
            // count as taken.
            var isRoleAlreadyTaken = activeRolesInMission.Any(r => r.RoleId == role.Id && r.UserId != currentUserSession.UserId);
            // Unlike the taken check, this list includes the current user, so CurrentUsersInRole
            // can contain their own name.
            var userIdsCurrentlyInRole = activeRolesInMission.Where(r => r.RoleId == role.Id).Select(r => r.UserId).ToList();
            missionRoles.Add(new GetMissionRoleListContract
            {
                IsMain = mainRoleId == role.Id,
                Id = role.Id,
                Name = role.Name,
                ShortDescription = role.ShortDescription,
                IsRoleActiveForMission = currentUserRoleIds.Contains(role.Id),
                IsAnyLoggedUserInSelectedMission = isRoleAlreadyTaken,
                CurrentUsersInRole =
                    userNames.Where(x => userIdsCurrentlyInRole.Contains(x.Id)).Select(x => x.Name).ToList(),
                IsMultipleLoginRole = isMultipleLoginRole
            });
        }

        return missionRoles.OrderBy(a => a.Name).ToList();
    }

    /// <summary>
    /// Returns the RoleId of the user's role marked IsMain, or null when there is none. Casting to
    /// Guid? makes FirstOrDefaultAsync return null instead of Guid.Empty. If several roles are
    /// marked main, the query has no ordering, so which one is returned is not fixed.
    /// </summary>
    public async Task<Guid?> GetMainRoleId(UserSessionContract currentUserSession)
    {
        return await _userRoleRepository
            .GetMany(u => u.UserId == currentUserSession.UserId && u.IsMain)
            .Select(x => (Guid?)x.RoleId)
            .FirstOrDefaultAsync();
    }


    /// <summary>
    /// Starts the archive job by hand with the given hours. It refuses with a failure result while
    /// the job is already running.
    /// </summary>
    public async Task<OperationResultContract> PermanentlyDeleteMissions(int hours)
    {
        // ValidateIsAdmin runs before the try block, so anything it throws reaches the caller
        // instead of becoming a failure result.
        ValidateIsAdmin();
        try
        {
            if (_missionArchiveJob.IsRunning())
                return new OperationResultContract(false, "MissionArchive job is already running.");
            var securityContext = _securityContextProvider.Get();
            _logger.Info($"MissionArchive: manually started by User '{securityContext.UserName}' ({securityContext.UserId}) with hours '{hours}'.");

            await _missionArchiveJob.RunArchiveCycle(hours);
            return new OperationResultContract(true, string.Empty);
        }
        catch (Exception e)
        {
            return new OperationResultContract(false, "Could not delete mission. " + e.Message);
        }
    }

    /// <summary>
    /// Purges one mission and its related data, but only if it is already soft-deleted. A mission
    /// with no DeleteDate yields a failure result with an empty message.
    /// </summary>
    public async Task<OperationResultContract> PermanentlyDeleteMission(Guid id)
    {
        ValidateIsAdmin();
        var mission = await _missionRepository.GetSingleByIdAsync(id);

        if (mission.DeleteDate == null) return new OperationResultContract(false, string.Empty);

        // The transaction is committed only after the ELS cleanup succeeds. If an exception skips
        // the commit, the await using block disposes the uncommitted scope.
        await using var transaction = _dataContextProvider.CreateTransactionScope();
        try
        {
            var securityContext = _securityContextProvider.Get();

            await _elsMissionCleanerSubservice.DeleteElsMissionData(mission, int.MaxValue);

            await transaction.CommitAsync();
            _logger.Info($"User '{securityContext.UserName}' ({securityContext.UserId}) permanently deleted a Mission: {mission.ExternalId} - ({mission.Id}) has been deleted with all related data.");

            return new OperationResultContract(true, string.Empty);
        }
        catch (Exception e)
        {
            return new OperationResultContract(false, "Could not delete mission. " + e.Message);
        }
    }

    /// <summary>
    /// Purges all given ids in one call to the cleaner subservice and logs how many rows were
    /// affected. DeleteDate is not checked here, and shouldValidateIsAdmin lets internal callers
    /// skip the admin check. Exceptions are logged and returned as a failure result.
    /// </summary>
    public async Task<OperationResultContract> PermanentlyDeleteMany(ListIdsContract missionIds, bool shouldValidateIsAdmin = true)
    {
        if (shouldValidateIsAdmin) ValidateIsAdmin();

        try
        {
            var securityContext = _securityContextProvider.Get();
            var affectedRows = await _elsMissionCleanerSubservice.DeleteMultipleMissionData(missionIds.Ids);

            _logger.Info($"User '{securityContext.UserName}' ({securityContext.UserId}) permanently deleted missions with ids: {string.Join(", ", missionIds.Ids)} which affected {affectedRows} rows.");

            return new OperationResultContract(true, string.Empty);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error while deleting missions.", missionIds);
            return new OperationResultContract(false, "Could not delete mission(s). " + ex.Message);
        }
    }

    /// <summary>
    /// Converts the contract to a DTO and creates the mission under the session's
    /// DepartmentStationId. It returns the new id with a success flag.
    /// </summary>
    public async Task<AddOperationResultContract> Add(AddEditMissionContract addEditMissionContract)
    {
        var dto = addEditMissionContract.ToAddEditMissionDto();
        var userSession = await _userSessionManager.GetCurrentUserSession();

        var missionId = await _missionSubservice.CreateMission(dto, userSession.DepartmentStationId);

        return new AddOperationResultContract(missionId!.Id, true, string.Empty);
    }

    /// <summary>
    /// Creates a placeholder mission in ReadyToClose state with the Mission_Standard category and
    /// returns its id. It throws if Add produced no id.
    /// </summary>
    public async Task<Guid> AddEmptyMissionForMultiMission()
    {
        var result = await Add(new AddEditMissionContract
        {
            MissionState = MissionStateEnum.ReadyToClose,
            MissionCategoryAndType = MissionCategoryAndTypeFlattened.Mission_Standard
        });

        return result.Id != null ? (Guid)result.Id : throw new Exception("Failed to create mission");
    }


    /// <summary>
    /// Publishes a delete event for every organogram area whose MissionAsOrganogramAreaId is among
    /// the ids. It then purges the missions without the admin check. Any exception thrown here
    /// yields false. The OperationResultContract from PermanentlyDeleteMany is not inspected, so
    /// failures it catches itself still return true.
    /// </summary>
    public async Task<bool> PermaDeleteMultipleMissionsForMultiMission(ListIdsContract missionIds)
    {
        try
        {
            var organogramAreasToDelete = await _organogramAreasRepository.GetMany(q => missionIds.Ids.Any(p => p == q.MissionAsOrganogramAreaId)).ToListAsync();

            foreach (var organogramArea in organogramAreasToDelete)
            {
                await _organogramSynchronizationSubservice.PublishDeleteOrganogramAreaEvent(organogramArea.Id, organogramArea);
            }

            await PermanentlyDeleteMany(missionIds, false);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Maps the initial-sync contract straight to an entity, resolves its district name to
    /// DistrictId, and stores it through AddIntialSyncMission. The returned id is the one from the
    /// contract.
    /// </summary>
    public async Task<AddOperationResultContract> AddFromEvent(AddEditIntialMissionContract addMissionSynchronizationContract)
    {
        var mission = addMissionSynchronizationContract.ToEntity();
        mission.DistrictId = await _missionSubservice.GetDistrictForMission(addMissionSynchronizationContract.District);
        await _missionSubservice.AddIntialSyncMission(mission);

        return new AddOperationResultContract(addMissionSynchronizationContract.Id, true, string.Empty);
    }

    /// <summary>
    /// Uses the DTO carried in the synchronization contract and passes the whole contract on to
    /// CreateMission along with the session's station.
    /// </summary>
    public async Task<AddOperationResultContract> AddFromEvent(AddSingleMissionSynchronizationContract addMissionSynchronizationContract)
    {
        var dto = addMissionSynchronizationContract.MissionDto;
        var userSession = await _userSessionManager.GetCurrentUserSession();

        var missionData = await _missionSubservice.CreateMission(dto, userSession.DepartmentStationId, addMissionSynchronizationContract);

        return new AddOperationResultContract(missionData.Id, true, string.Empty);
    }

    /// <summary>
    /// Upserts by ExternalId. If the same ExternalId arrives twice, the first call creates a
    /// mission and the second edits it under the existing Id.
    /// </summary>
    public async Task<OperationResultContract> AddNewElsMission(AddEditELSMissionContract addEditELSMissionContract)
    {
        var dto = addEditELSMissionContract.ToAddEditMissionDto();
        var mission = await _missionRepository.GetFirstOrDefaultAsync(s => s.ExternalId == addEditELSMissionContract.ExternalId);
        Guid missionId;

        if (mission != null)
        {
            dto.Id = mission.Id;
            await _missionSubservice.EditMission(dto);
            missionId = mission.Id;
        }
        else
        {
            var userSession = await _userSessionManager.GetCurrentUserSession();

            var missionInfo = await _missionSubservice.CreateMission(dto, userSession.DepartmentStationId);
            missionId = missionInfo.Id;
        }

        return new AddOperationResultContract(missionId, true, string.Empty);
    }

    /// <summary>
    /// Loads a mission together with its related resources, its district and its priority. The
    /// result is wrapped with the ids of missions linked to the current user.
    /// </summary>
    public async Task<GetMissionContract> Get(Guid id)
    {
        var mission = await _missionRepository.GetSingleByIdAsync(id);

        var missionResourcesInformation = await GetRelatedResources(id);

        MissionPriorityContract priority = null;
        // The priority lookup is skipped when PriorityId is null or Guid.Empty. Priority also
        // stays null when no matching priority row exists.
        if (mission.PriorityId.HasValue && mission.PriorityId.Value != Guid.Empty)
        {
            var missionPriority = _missionPriorityRepository.GetFirstOrDefault(x => x.Id == mission.PriorityId.Value);
            if (missionPriority is not null)
            {
                priority = new MissionPriorityContract(missionPriority);
            }
        }

        var missionData = new GetMissionDto
        {
            Id = mission.Id,
            YearId = mission.GlobalYearId ?? mission.YearId,
            StartDate = mission.StartDate,
            DispatchNumber = mission.DispatchNumber,
            AlarmKeyword = mission.AlarmKeyword,
            AlarmDefinition = mission.AlarmDefinition,
            AlarmDetail = mission.AlarmDetail,
            MissionType = mission.MissionType,
            MissionCategory = mission.MissionCategory,
            MissionMapVisibleType = MissionMapVisibleTypeEnumHelper.Get(mission.MissionCategory),
            IsLocked = mission.IsLocked,
            Description = mission.Description,
            EndDate = mission.EndDate,
            MainDepartmentStationId = mission.MainDepartmentStationId,
            MapAddress = mission.MapAddress,
            MapLatitude = mission.MapLatitude,
            MapLongitude = mission.MapLongitude,
            ObjectName = mission.ObjectName,
            ObjectId = mission.ObjectId,
            Street = mission.Street,
            PostCode = mission.PostCode,
            StreetNumber = mission.StreetNumber,
            City = mission.City,
            District = await _missionSubservice.GetDistrictById(mission.DistrictId),
            AdditionalInformation = mission.AdditionalInformation,
            RelatedResources = missionResourcesInformation,
            MissionState = mission.MissionState,
            ChildMissions = mission.ChildMissions,
            County = mission.County,
            ParentMissionId = mission.ParentMissionId,
            Priority = priority
        };

        return new GetMissionContract(missionData, await GetMissionIdsForUser(_securityContextProvider.Get().UserId));
    }

    /// <summary>
    /// Gathers the data a mission creation form needs. Its result from GetLicense is not used here.
    /// </summary>
    public async Task<GetMissionFormContract> GetForm()
    {
        await _licenseManager.GetLicense();
        var userSession = await _userSessionManager.GetCurrentUserSession();

        // This single flag controls both the alarm keywords loaded and the category/type options
        // offered, so the two lists stay consistent.
        var enableSpecialOperations = await _missionSubservice.CheckDepartmentPermissions(MissionTypeEnum.SpecialOperation, userSession.DepartmentStationId);
        var alarmKeywords = InitMissionCategoryAndTypeFlattened(await GetAlarmKeywords(enableSpecialOperations));
        var alarmDetails = await GetAlarmDetails();
        // The setting is read as minutes and converted to hours for
        // DefaultResourceMaxMissionTimeInHours.
        var resourceMaxMissionTime = await _siteSettingsProvider.GetValueAsync<int>(x => x.ResourceMaxMissionTime);

        return new GetMissionFormContract
        {
            AlarmKeywords = alarmKeywords,
            AlarmDetails = alarmDetails,
            DefaultResourceMaxMissionTimeInHours = DateTimeHelper.ConvertMinutesToHours(resourceMaxMissionTime),
            MissionCategoryTypeList = MissionCategoryAndTypeHelper.GetTypesAvailableForCreatingMission(enableSpecialOperations)
        };
    }

    /// <summary>
    /// Changes the keywords in place and returns the same list. Only keywords whose MissionType is
    /// above NotSet get a combined value, always paired with the Mission category. The others keep
    /// whatever MissionCategoryAndType they already had.
    /// </summary>
    private List<AlarmKeywordContract> InitMissionCategoryAndTypeFlattened(List<AlarmKeywordContract> alarmKeywords)
    {
        foreach (var alarmKeyword in alarmKeywords)
        {
            if (alarmKeyword.MissionType is > MissionTypeEnum.NotSet)
            {
                alarmKeyword.MissionCategoryAndType =
                    MissionCategoryAndTypeHelper.GetValue(MissionCategoryEnum.Mission, (MissionTypeEnum)alarmKeyword.MissionType);
            }
        }

        return alarmKeywords;
    }

    /// <summary>
    /// Loads every alarm detail, projected to Id and Name inside the query so only those columns
    /// are read.
    /// </summary>
    private Task<List<AlarmDetailContract>> GetAlarmDetails()
    {
        return _alarmDetailRepository.GetAll().Select(a => new AlarmDetailContract
        {
            Id = a.Id,
            Name = a.Name
        }).ToListAsync();
    }
}
