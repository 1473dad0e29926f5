/*
 * Manages which departments a mission is shared with, stored as MissionShareConfiguration rows
 * that hold a department, a full-access flag, an optional organogram area, an optional end date
 * and an external id. Changes arrive as a whole share form (Update), a single department
 * (ShareToDepartment), bulk removal by department or by expiry, or a switch of the mission's main
 * department. Each path writes rows and sends share-change and mission-change events through the
 * notifiers, and departments that lost the share have their users forced out of the mission.
 * Update, RemoveDepartmentShares, ChangeMainDepartment and ShareToDepartment then publish sharing
 * state to the synchronization subservice and try a synchronization run. End dates come from each
 * department's MissionSharingDuration, read as milliseconds.
 */
using Common.Logging;
using Contracts.Common;
using Contracts.Missions;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using DomainServices.Contracts.Administration.Roles;
using Common.Enums;
using Common.Enums.EntityEnums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Missions;

/// <summary>
/// All collaborators arrive through the primary constructor, and the class keeps no state of its
/// own between calls, so every method reads share rows fresh from the repositories.
/// </summary>
public class MissionShareService(
    ILogger logger,
    IRepository<DepartmentStation> departmentStationRepository,
    IRepository<MissionShareConfiguration> missionShareRepository,
    IRepository<Mission> missionRepository,
    IMissionChangeClientNotifier missionChangeClientNotifier,
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
    IMissionShareChangeNotifier missionShareChangeNotifier,
    ISecurityContextProvider securityContextProvider,
    IOpenRolesAndMissionsManager openRolesAndMissionsManager,
    IUserSessionManager userSessionManager,
    IMapSubservice mapSubservice,
    IMissionMapClientNotifier missionMapClientNotifier,
    IMapSessionManager mapSessionManager,
    IMissionSynchronizationSubservice missionSynchronizationSubservice,
    IDepartmentMarkerSubservice departmentMarkerSubservice) : IMissionShareService
{

    /// <summary>
    /// The mission's stored shares that name a department, as the share form and the sharing settings carry them.
    /// </summary>
    private IQueryable<MissionShareDepartmentValueContract> GetSavedConfigurations(Guid? missionId)
    {
        // Rows without a department are filtered out, so the ! on DepartmentStationId cannot meet
        // a null here; the result stays an IQueryable and callers materialize it with ToListAsync.
        return missionShareRepository
            .GetMany(m => m.MissionId == missionId && m.DepartmentStationId.HasValue)
            .Select(x => new MissionShareDepartmentValueContract
            {
                DepartmentStationId = x.DepartmentStationId!.Value,
                OrganogramAreaId = x.OrganogramAreaId,
                HasFullAccess = x.HasFullAccess
            });
    }

    /// <summary>
    /// Builds the share dialog: all non-deleted departments as a tree ordered by Abbreviation, the
    /// mission's saved department shares, and its main department.
    /// </summary>
    public async Task<MissionShareFormContract> GetShareForm(Guid? missionId)
    {
        // The three queries are started before any is awaited, so they are in flight together
        // until Task.WhenAll completes.
        var departmentsTask = departmentStationRepository.GetMany(d => d.DeleteDate == null).OrderBy(d => d.Abbreviation)
            .ToListAsync();

        var savedConfigurationsTask = GetSavedConfigurations(missionId).ToListAsync();


        // SingleAsync throws when no mission matches missionId, so the form can only be built for
        // an existing mission.
        var mainDepartmentTask = missionRepository.GetAll()
            .Where(m => m.Id == missionId)
            .Select(m => m.MainDepartmentStationId)
            .SingleAsync();

        // After WhenAll every task has finished, so the awaits below only unwrap results or
        // rethrow a fault.
        await Task.WhenAll(departmentsTask, savedConfigurationsTask, mainDepartmentTask);

        var departments = await departmentsTask;
        var savedConfigurations = await savedConfigurationsTask;
        var mainDepartment = await mainDepartmentTask;

        return new MissionShareFormContract
        {
            MainDepartmentStationId = mainDepartment,
            Departments = treeBuilderService.Build(departments),
            DepartmentValues = savedConfigurations,
        };
    }

    /// <summary>
    /// Replaces a mission's department shares with the submitted set, in one transaction scope,
    /// then notifies clients, commits and publishes to synchronization. RemoveAllSharesForMission
    /// calls it with an empty set to remove every department share.
    /// </summary>
    public async Task<OperationResultContract> Update(MissionShareFormInputContract shareContract, DateTime? dateModified = null)
    {
        // Everything up to CommitAsync, including the client notifications, runs inside this
        // scope; the early returns below leave it without a commit.
        await using var scope = dataContextProvider.CreateTransactionScope();
        var modified = dateModified ?? DateTime.UtcNow;
        // All rows for the mission are loaded, including ones without a department;
        // HandleUpdatesAndRemovals skips those, so they are never deleted by this method.
        var currentConfigurations = await missionShareRepository
            .GetMany(ms => ms.MissionId == shareContract.MissionId)
            .ToListAsync();      
        
        var mission = await missionRepository
            .GetFirstOrDefaultAsync(m => m.Id == shareContract.MissionId);

        // A missing mission yields a successful result with nothing changed.
        if (mission == null)
        {
            return new OperationResultContract(true);
        }

        // A mission that cannot be shared yields a failed result before any row is touched.
        if (!mission.CanShare)
        {
            return new OperationResultContract(false);
        }

        // Duplicate entries for one department collapse to the first one. Example: entries D(full
        // access) then D(area X) keep only D(full access).
        var departments = shareContract.DepartmentValues
            .GroupBy(item => item.DepartmentStationId)
            .Select(group => group.First()) 
            .ToDictionary(d => d.DepartmentStationId);

        // Order matters: HandleUpdatesAndRemovals removes every already-stored department from the
        // departments dictionary, so AddNewConfigs sees only departments that have no row yet.
        var changedDepartmentsShare = await HandleUpdatesAndRemovals(currentConfigurations, departments);
        // AddNewConfigs returns the change entries for newly created rows, with their status
        // derived by MissionShareStatusEnumHelper.
        var addedConfigs = await AddNewConfigs(shareContract, departments);
        var departmentChanges = changedDepartmentsShare.Concat(addedConfigs).ToList();

        // Notification happens before the commit; one NotShared change is enough to make the
        // mission-change event a Delete.
        await NotifyClient(shareContract, departmentChanges);

        // Synchronization publishing and marker notifications follow the commit, so they are sent
        // only once the row changes are saved.
        await scope.CommitAsync();

        // The submitted contract itself is published as the sharing settings, stamped with
        // dateModified when given, else the current UTC time.
        await missionSynchronizationSubservice
            .PublishUpdateSharingSettings(shareContract, shareContract.MissionId, modified, mission.SiteId);

        await missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);

        // Updated-marker notifications go to every submitted department, changed or not.
        await departmentMarkerSubservice.SendMarkerUpdatedNotificationAsync(shareContract.DepartmentValues.Select(x => (Guid?)x.DepartmentStationId), mission.Id);

        // Deleted-marker notifications go to every department returned by
        // HandleUpdatesAndRemovals, which holds updated shares as well as removed ones.
        await departmentMarkerSubservice.SendMarkerDeletedNotificationAsync(changedDepartmentsShare.Select(x => x.DepartmentStationId), mission.Id, mission.SiteId);

        return new OperationResultContract(true);
    }

    /// <summary>
    /// Deletes share rows whose EndDate has passed, telling clients per row that the department is
    /// no longer shared.
    /// </summary>
    public async Task<OperationResultContract> RemoveExpiredShareConfiguration()
    {
        // Rows with a null EndDate never expire. Example: EndDate 10:00 and current UTC 10:05
        // selects the row; EndDate 10:10 does not.
        var expiredIds = await missionShareRepository
            .GetMany(ms => ms.EndDate != null && ms.EndDate <= DateTime.UtcNow)
            .Select(ms => ms.Id)
            .ToListAsync();

        if (expiredIds.Count == 0)
        {
            return new OperationResultContract(true);
        }

        // The ids are read outside the scope; the rows are re-read by id inside it before
        // deletion.
        await using var scope = dataContextProvider.CreateTransactionScope();

        var currentConfigurations = await missionShareRepository
            .GetMany(ms => expiredIds.Contains(ms.Id))
            .ToListAsync();

        // Each row is handled separately, so a mission with two expired rows gets two
        // notifications and two synchronization attempts.
        foreach (var item in currentConfigurations)
        {
            await missionShareRepository.DeleteAsync(item);

            // The single-share NotifyClient with NotShared also forces that department's users out
            // of the mission and stamps the mission's DateModified.
            await NotifyClient(new MissionShareToDepartmentContract
            {
                DepartmentStationId = item.DepartmentStationId!.Value,
                MissionId = item.MissionId,
                ShareStatus = MissionShareStatusEnum.NotShared
            }, item);

            // Synchronization is attempted here, but no sharing settings are published in this
            // method.
            await missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(item.MissionId);
        }

        await scope.CommitAsync();

        return new OperationResultContract(true);
    }

    /// <summary>
    /// Deletes every share held by the given departments across all missions, then publishes,
    /// notifies and syncs each affected mission.
    /// </summary>
    public async Task<OperationResultContract> RemoveDepartmentShares(List<Guid> departmentIds)
    {
        // The Site navigation is loaded with the rows; each row's SiteId is passed on when
        // publishing and sending marker notifications.
        var departmentShares = await missionShareRepository
            .GetMany(x => x.DepartmentStationId.HasValue && departmentIds.Contains(x.DepartmentStationId.Value), nameof(MissionShareConfiguration.Site))
            .ToListAsync();

        if (departmentShares.Any())
        {
            // Change entries are built before deletion, while the rows still carry their
            // department and area, and all get NotShared.
            var changes = new List<MissionDepartmentShareChange>();

            foreach (var departmentShare in departmentShares)
            {
                var change = GetMissionDepartmentShareChange(departmentShare);
                change.Status = new EnumImageContract<MissionShareStatusEnum>(MissionShareStatusEnum.NotShared);
                changes.Add(change);
            }

            // Rows are deleted first, so the GetSavedConfigurations call in the loop below returns
            // only what remains for each mission.
            await missionShareRepository.DeleteRangeAsync(departmentShares);

            foreach (var departmentShare in departmentShares)
            {
                // The shares that remain for the mission after the deletion are published to
                // synchronization as its sharing settings.
                var missionSchareFormInput = new MissionShareFormInputContract
                {
                    MissionId = departmentShare.MissionId,
                    DepartmentValues = await GetSavedConfigurations(departmentShare.MissionId).ToListAsync(),
                };

                await missionSynchronizationSubservice
                    .PublishUpdateSharingSettings(missionSchareFormInput, missionSchareFormInput.MissionId, DateTime.UtcNow, departmentShare.SiteId);

                // Only the change entries whose department matches this row's department are sent,
                // so the list-based NotifyClient forces that department's users out.
                await NotifyClient(missionSchareFormInput, changes.Where(s => s.DepartmentStationId == departmentShare.DepartmentStationId).ToList());

                await missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(missionId: departmentShare.MissionId);

                await departmentMarkerSubservice.SendMarkerDeletedNotificationAsync(new List<Guid?>() { departmentShare.DepartmentStationId }, departmentShare.MissionId, departmentShare.SiteId);
            }
        }

        return new OperationResultContract(true);
    }

    /// <summary>
    /// Moves a mission's main department, keeping the old main department as a fully shared
    /// department and telling users of that department who lose map access.
    /// </summary>
    public async Task<OperationResultContract> ChangeMainDepartment(ChangeDepartmentContract changeContract, DateTime? dateModified = null)
    {
        var mission = await missionRepository.GetSingleByIdAsync(changeContract.MissionId);
        Guid? oldDepartment = mission.MainDepartmentStationId;
        var modified = dateModified ?? DateTime.UtcNow;

        // The old main department is first given a FullyShared share through ShareToDepartment, so
        // it keeps mission access as an ordinary shared department; this is skipped when there was
        // no main department.
        if (mission.MainDepartmentStationId != null)
        {
            await ShareToDepartment(new MissionShareToDepartmentContract()
            {
                DepartmentStationId = mission.MainDepartmentStationId.Value,
                MissionId = mission.Id,
                ShareStatus = MissionShareStatusEnum.FullyShared
            });
        }

        // The new main department is saved before the map checks, which compare sessions against
        // the old department captured above.
        mission.MainDepartmentStationId = changeContract.NewDepartmentStationId;
        mission.DateModified = modified;
        await missionRepository.UpdateAsync(mission);

        // Passing null returns the mission's map ids without further filtering on this side.
        var maps = await mapSubservice.GetMissionMapIdsAsync(mission.Id, null);

        foreach (var mapId in maps)
        {
            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId);

            // Maps accessible in other departments keep their users; with no old department there
            // is no one to remove, so every map is skipped.
            if (mapProperties.IsAccessibleInOtherDepartments || oldDepartment is null)
            {
                continue;
            }

            // Editors and then viewers whose current session department equals the old main
            // department are collected; a user in both lists is added twice.
            var editors = mapSessionManager.GetMapEditors(mapId);
            List<Guid> usersToRemove = [];

            foreach (var editor in editors)
            {
                var editorSession = await userSessionManager.GetUserSession(userId: editor);

                if (editorSession.DepartmentStationId == oldDepartment)
                {
                    usersToRemove.Add(editor);
                }
            }

            // Viewers are looked up by mission, map and site, unlike editors, which are looked up
            // by map only.
            var viewers = mapSessionManager.GetAllMapViewers(mission.Id, mapId, mission.SiteId);

            foreach (var viewer in viewers)
            {
                var editorSession = await userSessionManager.GetUserSession(userId: viewer);

                if (editorSession.DepartmentStationId == oldDepartment)
                {
                    usersToRemove.Add(viewer);
                }
            }

            // The lost-access notification is sent for each map that was not skipped, even when no
            // user matched.
            await missionMapClientNotifier.SendLostAccessToMapNotification(mapProperties.MissionId, mapProperties.Id, mapProperties.Name, usersToRemove);
        }

        // A mission-change Update lets clients reload the mission with its new main department
        // before synchronization is published.
        await missionChangeClientNotifier.Notify(new MissionChangeEvent
        {
            MissionIds = [changeContract.MissionId],
            ActionType = ActionTypeEnum.Update
        });

        await missionSynchronizationSubservice
            .PublishUpdateMainDepartment(changeContract, mission.Id, modified, mission.SiteId);

        await missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);

        return new OperationResultContract(true);
    }

    /// <summary>
    /// Applies the submitted set to the stored rows: matched rows are updated when their access
    /// changed, unmatched rows are deleted, and matched departments are removed from departments.
    /// Example: stored A(full), B(area X); submitted A(full), B(area Y), C(full): A is unchanged, B
    /// is updated, C is left for AddNewConfigs.
    /// </summary>
    private async Task<List<MissionDepartmentShareChange>> HandleUpdatesAndRemovals(
        List<MissionShareConfiguration> currentConfigurations,
        Dictionary<Guid, MissionShareDepartmentValueContract> departments, DateTime? dateModified = null)
    {
        var modified = dateModified ?? DateTime.UtcNow;
        var changes = new List<MissionDepartmentShareChange>();
        var configurationsToDelete = new List<MissionShareConfiguration>();
        var configurationsToUpdate = new List<MissionShareConfiguration>();

        foreach (var configuration in currentConfigurations)
        {
            // Rows without a department are neither updated nor deleted.
            if (!configuration.DepartmentStationId.HasValue)
            {
                continue;
            }

            // A stored department present in the submission is kept; only HasFullAccess and
            // OrganogramAreaId are compared and copied.
            if (departments.TryGetValue(configuration.DepartmentStationId.Value, out var departmentValue))
            {
                if (HasConfigurationChanged(configuration, departmentValue))
                {
                    configuration.OrganogramAreaId = departmentValue.OrganogramAreaId;
                    configuration.HasFullAccess = departmentValue.HasFullAccess;
                    configurationsToUpdate.Add(configuration);
                    changes.Add(GetMissionDepartmentShareChange(configuration));
                }

                // Removing the matched department, whether it changed or not, is what keeps
                // AddNewConfigs from adding a second row for it.
                departments.Remove(departmentValue.DepartmentStationId);
            }
            else
            {
                // A stored department missing from the submission is deleted and reported as
                // NotShared, which later forces its users out of the mission.
                var change = GetMissionDepartmentShareChange(configuration);
                change.Status = new EnumImageContract<MissionShareStatusEnum>(MissionShareStatusEnum.NotShared);
                changes.Add(change);
                configurationsToDelete.Add(configuration);
            }
        }

        // Only updated rows get the new DateModified; Update calls this without a date, so the
        // current UTC time is used.
        foreach (var configurationsToUpdateItem in configurationsToUpdate)
        {
            configurationsToUpdateItem.DateModified = modified;
        }

        await missionShareRepository.DeleteRangeAsync(configurationsToDelete);
        await missionShareRepository.UpdateRangeAsync(configurationsToUpdate);

        return changes;
    }

    /// <summary>
    /// True when full access or the organogram area differs; ExternalId and EndDate are not
    /// compared.
    /// </summary>
    private static bool HasConfigurationChanged(MissionShareConfiguration configuration,
        MissionShareDepartmentValueContract departmentValue)
    {
        return configuration.HasFullAccess != departmentValue.HasFullAccess ||
               configuration.OrganogramAreaId != departmentValue.OrganogramAreaId;
    }

    /// <summary>
    /// Creates rows for departments left in the dictionary after HandleUpdatesAndRemovals, giving
    /// each an EndDate from its department's MissionSharingDuration.
    /// </summary>
    private async Task<List<MissionDepartmentShareChange>> AddNewConfigs(MissionShareFormInputContract shareContract, Dictionary<Guid, MissionShareDepartmentValueContract> departments)
    {
        // ids and departmentStations are deferred queries; each FirstOrDefault in the loop runs
        // its own database query.
        var ids = departments.Values.Select(d => d.DepartmentStationId);
        var departmentStations = departmentStationRepository.GetMany(d => ids.Contains(d.Id));
        var configurationsToAdd = new List<MissionShareConfiguration>();

        foreach (var item in departments.Values)
        {
            var config = new MissionShareConfiguration
            {
                MissionId = shareContract.MissionId,
                DepartmentStationId = item.DepartmentStationId,
                HasFullAccess = item.HasFullAccess,
                OrganogramAreaId = item.OrganogramAreaId
            };

            // A missing department or a duration of 0 leaves EndDate null, so the share never
            // expires. Example: 3,600,000 ms gives an EndDate one hour after the current UTC time.
            double duration = departmentStations.FirstOrDefault(d => d.Id == item.DepartmentStationId)?.MissionSharingDuration ?? 0;

            if (duration > 0)
            {
                config.EndDate = DateTime.UtcNow.Add(TimeSpan.FromMilliseconds(duration));
            }

            configurationsToAdd.Add(config);
        }

        // Change entries are built from the new rows before they are saved, with status from
        // MissionShareStatusEnumHelper.
        var departmentChanges = configurationsToAdd.Select(x =>
                GetMissionDepartmentShareChange(x))
            .ToList();

        if (configurationsToAdd.Any())
        {
            await missionShareRepository.AddRangeAsync(configurationsToAdd);
        }

        return departmentChanges;
    }

    /// <summary>
    /// Converts a row to a change entry whose status MissionShareStatusEnumHelper derives from
    /// HasFullAccess and OrganogramAreaId; callers pass only rows that have a department.
    /// </summary>
    private static MissionDepartmentShareChange GetMissionDepartmentShareChange(MissionShareConfiguration configuration)
    {
        return new MissionDepartmentShareChange
        {
            DepartmentStationId = configuration.DepartmentStationId!.Value,
            OrganogramAreaId = configuration.OrganogramAreaId,
            Status = new EnumImageContract<MissionShareStatusEnum>(MissionShareStatusEnumHelper.GetShareStatus(configuration.HasFullAccess, configuration.OrganogramAreaId)),
        };
    }

    /// <summary>
    /// Recomputes EndDate for each share row of the mission from its department's
    /// MissionSharingDuration, counting from now.
    /// </summary>
    public async Task<OperationResultContract> SetSharingEndDate(Guid missionId)
    {
        var configurationsToEdit = await missionShareRepository.GetMany(d => d.MissionId == missionId).ToListAsync();

        foreach (var item in configurationsToEdit)
        {
            // A non-positive or missing duration leaves the current EndDate as it is, but the row
            // is still passed to UpdateAsync.
            double duration = departmentStationRepository.GetMany(d => d.Id == item.DepartmentStationId).FirstOrDefault()?.MissionSharingDuration ?? 0;
            if (duration > 0) item.EndDate = DateTime.UtcNow.Add(TimeSpan.FromMilliseconds(duration));
            await missionShareRepository.UpdateAsync(item);
        }

        return new OperationResultContract { Success = true };
    }

    /// <summary>
    /// Creates, changes or removes the share of one department, then publishes the mission's full
    /// share set, notifies clients and syncs. NotShared is handled entirely inside its switch case
    /// and returns early.
    /// </summary>
    public async Task<OperationResultContract> ShareToDepartment(MissionShareToDepartmentContract shareContract)
    {
        var mission = await missionRepository.GetSingleByIdAsync(shareContract.MissionId);

        if (!mission.CanShare)
        {
            return new OperationResultContract(false, "Cannot Share this mission!");
        }

        // At most one row per mission and department is expected here; the first match is the one
        // edited.
        var dep = await missionShareRepository.GetFirstOrDefaultAsync(d =>
            d.MissionId == shareContract.MissionId && d.DepartmentStationId == shareContract.DepartmentStationId);

        // A new row is only built here; it is saved further down unless the status is NotShared or
        // nothing changed.
        if (dep is null)
        {
            logger.WorkflowInfo($"Creating a new mission share configuration. MissionId: {shareContract.MissionId}.");

            double duration = departmentStationRepository.GetSingleById(shareContract.DepartmentStationId)
                .MissionSharingDuration;
            dep = new MissionShareConfiguration
            {
                MissionId = shareContract.MissionId,
                DepartmentStationId = shareContract.DepartmentStationId,
                EndDate = duration > 0 ? DateTime.UtcNow.Add(TimeSpan.FromMilliseconds(duration)) : null
            };
        }

        // A row counts as existing when its Id is not Guid.Empty; the new-row branch relies on a
        // fresh configuration still having the empty Id.
        var isExistingConfig = dep.Id != Guid.Empty;
        // A new row or a different ExternalId already counts as a change; each status case below
        // can add more reasons.
        var hasConfigChanged = !isExistingConfig || dep.ExternalId != shareContract.ExternalId;

        var status = shareContract.ShareStatus;
        switch (status)
        {
            // FullyShared means full access and no organogram area; a row with an area or without
            // full access is changed.
            case MissionShareStatusEnum.FullyShared:
            {
                if (dep.OrganogramAreaId != null || !dep.HasFullAccess)
                {
                    hasConfigChanged = true;
                }
                dep.HasFullAccess = true;
                dep.OrganogramAreaId = null;
                break;
            }
            // NotShared deletes the row and does its own publishing and notification, since
            // nothing is left to save afterwards.
            case MissionShareStatusEnum.NotShared:
            {
                    // A row that did not exist before this call cannot be removed, so a failed
                    // result is returned and nothing is saved.
                    if (!isExistingConfig)
                    {
                        return new OperationResultContract(false, "Nothing to remove.");
                    }

                    // SiteId and the area are copied before deletion, as the notifications below
                    // still need them.
                    var siteId = dep.SiteId;
                    var organogramAreaId = dep.OrganogramAreaId;

                    await missionShareRepository.DeleteAsync(dep);

                    var modified = DateTime.UtcNow;
                    // Re-read after deletion, so the published sharing settings exclude the
                    // removed department; duplicate departments keep their first row.
                    var currentConfigurations = await missionShareRepository.GetMany(o => o.MissionId == shareContract.MissionId).ToListAsync();
                    var departments = new List<MissionShareDepartmentValueContract>();

                    foreach (var configuration in currentConfigurations)
                    {
                        if (configuration.DepartmentStationId.HasValue &&
                            departments.All(d => d.DepartmentStationId != configuration.DepartmentStationId.Value))
                        {
                            departments.Add(new MissionShareDepartmentValueContract
                            {
                                DepartmentStationId = configuration.DepartmentStationId.Value,
                                HasFullAccess = configuration.HasFullAccess,
                                OrganogramAreaId = configuration.OrganogramAreaId
                            });
                        }
                    }

                    var missionShareFormInput = new MissionShareFormInputContract
                    {
                        DepartmentValues = departments,
                        MissionId = shareContract.MissionId,
                    };

                    await missionSynchronizationSubservice
                        .PublishUpdateSharingSettings(missionShareFormInput, shareContract.MissionId, modified, siteId);
                    await missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(shareContract.MissionId);
                    await departmentMarkerSubservice.SendMarkerDeletedNotificationAsync(new List<Guid?>() { shareContract.DepartmentStationId }, shareContract.MissionId, siteId);

                    // This repeats what the single-share NotifyClient sends, inline, because the
                    // deleted row is passed as separate values here.
                    await missionShareChangeNotifier.SharingChanged(shareContract.MissionId, new MissionShareChangeEvent
                    {
                        ActionType = ActionTypeEnum.Update,
                        MissionId = shareContract.MissionId,
                        Changes =
                        [
                            new MissionDepartmentShareChange
                            {
                                DepartmentStationId = shareContract.DepartmentStationId,
                                OrganogramAreaId = organogramAreaId,
                                Status = new EnumImageContract<MissionShareStatusEnum>(shareContract.ShareStatus),
                            }
                        ]
                    });

                    // Users of the removed department who have this mission open are removed from
                    // it.
                    await ForceExitUsersFromSharedMission(shareContract.DepartmentStationId, shareContract.MissionId);

                    await missionChangeClientNotifier.Notify(new MissionChangeEvent
                    {
                        MissionIds = [shareContract.MissionId],
                        ActionType = ActionTypeEnum.Update
                    });

                    await UpdateMissionModified(shareContract.MissionId);

                    return new OperationResultContract(true);
            }
            // PartlyShared means no full access and the contract's organogram area; a differing
            // area or full access marks a change.
            case MissionShareStatusEnum.PartlyShared:
            {
               if (dep.OrganogramAreaId != shareContract.OrganogramAreaId || dep.HasFullAccess)
                {
                    hasConfigChanged = true;
                }
                dep.HasFullAccess = false;
                dep.OrganogramAreaId = shareContract.OrganogramAreaId;
                break;
            }
            // NotFullyShared means no full access and no organogram area.
            case MissionShareStatusEnum.NotFullyShared:
            {
                if ( dep.OrganogramAreaId != null || dep.HasFullAccess)
                {
                    hasConfigChanged = true;
                }
                dep.HasFullAccess = false;
                dep.OrganogramAreaId = null;
                break;
            }
            // Any other status value throws before anything is saved.
            default:
                throw new ArgumentOutOfRangeException();
        }

        // ExternalId is compared again after the switch and then copied, so a changed ExternalId
        // alone is enough to save and republish.
        if (dep.ExternalId != shareContract.ExternalId)
        {
            hasConfigChanged = true;
        }

        dep.ExternalId = shareContract.ExternalId;

        // With nothing changed, an existing row is not saved and no notification or
        // synchronization is sent.
        if (!hasConfigChanged)
        {
            logger.WorkflowInfo($"Mission is already shared and the sharing configuration has not changed. MissionId: {shareContract.MissionId}.");
            return new OperationResultContract(true, "No changes detected.");
        }

        // Existing rows are updated and new ones added; the NotShared status never reaches this
        // point because its case returns.
        if (shareContract.ShareStatus != MissionShareStatusEnum.NotShared)
        {
            if (isExistingConfig)
            {
                await missionShareRepository.UpdateAsync(dep);
            }
            else
            {
                await missionShareRepository.AddAsync(dep);
            }
        }

        var lastDateModified = DateTime.UtcNow;

        // The full current share set is re-read and published, so synchronization gets the
        // complete state, not just the one department that changed. Rows without a department are
        // skipped.
        var currentConfigurationsUpdated = await missionShareRepository.GetMany(o => o.MissionId == shareContract.MissionId).ToListAsync();
        // Duplicate rows for one department keep only the first row's values.
        var departmentsUpdated = new List<MissionShareDepartmentValueContract>();

        foreach (var configuration in currentConfigurationsUpdated)
        {
            if (configuration.DepartmentStationId.HasValue &&
                !departmentsUpdated.Any(x => x.DepartmentStationId == configuration.DepartmentStationId))
            {
                departmentsUpdated.Add(new MissionShareDepartmentValueContract
                {
                    DepartmentStationId = configuration.DepartmentStationId!.Value,
                    HasFullAccess = configuration.HasFullAccess,
                    OrganogramAreaId = configuration.OrganogramAreaId
                });
            }
        }

        var missionShareFormInputUpdated = new MissionShareFormInputContract
        {
            DepartmentValues = departmentsUpdated,
            MissionId = shareContract.MissionId,
        };

        await missionSynchronizationSubservice
            .PublishUpdateSharingSettings(missionShareFormInputUpdated, shareContract.MissionId, lastDateModified, dep.SiteId);
        await missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(shareContract.MissionId);

        await departmentMarkerSubservice.SendMarkerUpdatedNotificationAsync(missionShareFormInputUpdated.DepartmentValues.Select(x => (Guid?)x.DepartmentStationId), shareContract.MissionId);

        // Clients are notified last, after synchronization publishing and marker notifications.
        await NotifyClient(shareContract, dep);

        return new OperationResultContract();
    }

    /// <summary>
    /// Tells clients about one department's new share status, taking the area from the saved row,
    /// and stamps the mission's DateModified.
    /// </summary>
    private async Task NotifyClient(MissionShareToDepartmentContract shareContract, MissionShareConfiguration shareRow)
    {
        await missionShareChangeNotifier.SharingChanged(shareContract.MissionId, new MissionShareChangeEvent
        {
            ActionType = ActionTypeEnum.Update,
            MissionId = shareContract.MissionId,
            Changes =
            [
                new MissionDepartmentShareChange
                {
                    DepartmentStationId = shareContract.DepartmentStationId,
                    OrganogramAreaId = shareRow.OrganogramAreaId,
                    Status = new EnumImageContract<MissionShareStatusEnum>(shareContract.ShareStatus),
                }
            ]
        });

        // Only a NotShared status forces users of that department out of the mission.
        if (shareContract.ShareStatus == MissionShareStatusEnum.NotShared)
        {
            await ForceExitUsersFromSharedMission(shareContract.DepartmentStationId,
                shareRow.MissionId);
        }

        // This single-share path always reports the mission change as Update.
        await missionChangeClientNotifier.Notify(new MissionChangeEvent
        {
            MissionIds = [shareRow.MissionId],
            ActionType = ActionTypeEnum.Update
        });

        await UpdateMissionModified(shareRow.MissionId);
    }

    /// <summary>
    /// Tells clients about a batch of department changes from the share form or a department
    /// removal, and stamps the mission's DateModified.
    /// </summary>
    private async Task NotifyClient(MissionShareFormInputContract shareContract, List<MissionDepartmentShareChange> changedDepartmentsShare)
    {
        await missionShareChangeNotifier.SharingChanged(shareContract.MissionId, new MissionShareChangeEvent()
        {
            MissionId = shareContract.MissionId,
            ActionType = ActionTypeEnum.Update,
            Changes = changedDepartmentsShare
        });

        // Each department reported as NotShared has its users forced out of the mission.
        foreach (var change in changedDepartmentsShare.Where(d => d.DepartmentStationId.HasValue && d.Status.Value == MissionShareStatusEnum.NotShared))
        {
            await ForceExitUsersFromSharedMission(change.DepartmentStationId!.Value, shareContract.MissionId);
        }

        // Any NotShared change turns the mission-change event into a Delete, otherwise it is an
        // Update. Example: changes B(NotShared) and C(FullyShared) give Delete.
        bool stoppedSharing = changedDepartmentsShare.Any(d => d.Status.Value == MissionShareStatusEnum.NotShared);

        await missionChangeClientNotifier.Notify(new MissionChangeEvent
        {
            MissionIds = [shareContract.MissionId],
            ActionType = stoppedSharing ? ActionTypeEnum.Delete : ActionTypeEnum.Update
        });

        await UpdateMissionModified(shareContract.MissionId);
    }

    /// <summary>
    /// Removes from the mission every user of the department who currently has it open.
    /// </summary>
    private async Task ForceExitUsersFromSharedMission(Guid departmentStationId, Guid missionId)
    {
        // The site comes from the current user's authorized session, not from the mission, and
        // scopes the open-mission lookup.
        var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();

        var openedMissions = await openRolesAndMissionsManager.GetDepartmentOpenedMissions(siteId, departmentStationId);

        // Users are selected only when one of their opened missions matches missionId; each gets
        // the exit message key for the sharing change.
        var involvedUsers = openedMissions
            .Where(x => x.OpenedMissions.Any(a => a.MissionId == missionId))
            .Select(x => x.UserId);

        foreach (var userId in involvedUsers)
        {
            await userSessionManager.RemoveUserFromMission(missionId, userId, exitMessage: "ExitMissionDialog_SharingChanged");
        }
    }

    /// <summary>
    /// Returns the share status of the requested departments for one mission; departments without a
    /// row are absent from the result rather than reported as NotShared.
    /// </summary>
    public async Task<List<MissionDepartmentsShareStatusContract>> GetDepartmentShareStatuses(
        GetShareStatusesContract shareContract)
    {
        return await missionShareRepository
            .GetMany(d =>
                d.DepartmentStationId != null
                && shareContract.DepartmentStationIds.Contains(d.DepartmentStationId!.Value)
                && d.MissionId == shareContract.MissionId)
            .Select(x =>
                new MissionDepartmentsShareStatusContract
                {
                    DepartmentStationId = x.DepartmentStationId!.Value,
                    OrganogramAreaId = x.OrganogramAreaId,
                    Status = MissionShareStatusEnumHelper.GetShareStatus(x.HasFullAccess, x.OrganogramAreaId)
                }
            )
            .ToListAsync();
    }

    /// <summary>
    /// Tells whether the current user's department sees the mission only partly, meaning its share
    /// row has an organogram area.
    /// </summary>
    public async Task<MissionPartlySharedContract> GetIsPartlySharedForCurrentUser(Guid missionId)
    {
        var departmentStationId = securityContextProvider.Get().DepartmentStationId;

        if (departmentStationId == null)
            return new MissionPartlySharedContract(false);


        var shareConfig = await missionShareRepository.GetFirstOrDefaultAsync(m =>
            m.MissionId == missionId && m.DepartmentStationId == departmentStationId);

        // No row, or a row without an area, gives false; a row with an area gives true together
        // with that area.
        return shareConfig?.OrganogramAreaId != null
            ? new MissionPartlySharedContract(true) { OrganogramAreaId = shareConfig.OrganogramAreaId }
            : new MissionPartlySharedContract(false);
    }

    /// <summary>
    /// Refreshes end dates, then runs Update with an empty set, which deletes every department
    /// share and reports each as NotShared.
    /// </summary>
    public async Task RemoveAllSharesForMission(Guid missionId)
    {
        // EndDate values are set before deletion; the rows keep them only if Update leaves them in
        // place.
        await SetSharingEndDate(missionId);
        var contract = new MissionShareFormInputContract
        {
            MissionId = missionId,
            DepartmentValues = [],
        };
        // Update's result is not checked, so when the mission cannot be shared the rows stay with
        // the end dates just set.
        await Update(contract, DateTime.UtcNow);
    }

    /// <summary>
    /// Reloads the mission and saves it with DateModified set to the current UTC time; called at
    /// the end of both NotifyClient overloads and of the NotShared branch.
    /// </summary>
    private async Task UpdateMissionModified(Guid missionId)
    {
        var mission = await missionRepository.GetSingleByIdAsync(missionId);
        mission.DateModified = DateTime.UtcNow;
        await missionRepository.UpdateAsync(mission);
    }
}
