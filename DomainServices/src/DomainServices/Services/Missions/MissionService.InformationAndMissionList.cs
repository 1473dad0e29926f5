/*
 * Builds the mission data the client asks for: a mission search result with enforcer key-location
 * groups, a single mission to open automatically, a mission's state history, and mission contracts
 * for export. Both search methods take the same path: read the license, turn the search contract
 * into a query contract through MissionListHelper, build an IQueryable with GetQuerableMission,
 * and hand it to the mission document repository. Without a Super license, they also pass location
 * areas resolved from the selected organograms. Export reports progress at each stage and gathers
 * dependency references while it builds the contracts.
 */
using System.Linq.Expressions;
using Common;
using Common.Enums.EntityEnums;
using Contracts;
using Contracts.Import;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Enums;
using Framework.DataAccess.DataContext.Repositories;
using Licensing.Helpers;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Missions;

internal partial class MissionService : IMissionService,
    IExportableEntityService<MissionFormImportInputContract>,
    IImportableEntityService<MissionFormImportInputContract>,
    IUniqueEntityService,
    IAddableEntityService<MissionFormImportInputContract>,
    IEditableEntityService<MissionFormImportInputContract>
{
    public async Task<GetInformationAndMissionListContract> CreateInformationAndMissionList(GetMissionSearchContract missionSearchContract, bool isEls)
    {
        var getInformationAndLocationList = new GetInformationAndMissionListContract();
        var wasServerAllowed = await _userSessionManager.AllowedServerOperations;
        var userSession = await _userSessionManager.UserSession;
        var license = await _licenseService.GetLicense();
        // Only the query building and the mission search run under the user session's security
        // context; the enforcer lookup below runs after the override is disposed.
        using (_securityContextAccessor.Override(userSession))
        {
            //Get Query Contract
            var getMissionQueryContract = await MissionListHelper.GetMissionQueryContract(missionSearchContract, isEls, userSession.ZoomPriority, license.Features.TrainingSimulationEnabled, license.Super);

            //Get IQueryable mission
            var querableMissions = await GetQuerableMission(getMissionQueryContract, missionSearchContract.CommandCenterSenderCode, license.Super);

            //Get organogramAreas
            var organogramIds = missionSearchContract.SelectedOrganograms.ConvertAll(x => x.Id);
            //If current user doesn't have Super license he should see the missions in his zoom and the missions with dependency to his key locations.
            if (!license.Super)
            {
                //Get LocationAreas with parent key location
                var locationAreas = await GetLocationAreaIds(organogramIds);
                // Without a Super license, the search gets the location areas resolved from the
                // selected organogram ids, so results follow the user's areas.
                getInformationAndLocationList.MissionList = await _missionDocumentRepository.GetMissionSearch(querableMissions, locationAreas);

            }
            else
            {
                // With a Super license, an empty area collection goes to the repository in place
                // of organogram-derived areas.
                getInformationAndLocationList.MissionList = await _missionDocumentRepository.GetMissionSearch(querableMissions, new());

            }
        }

        //Get EnforcersKeyLocationGroup
        var collectLastEnforcementInfoForEachKeyLocation = userSession.RightPanelPinnedEnforcersShow && userSession.GroupByKeyOrganogram;
        // Per-key-location enforcement info is requested only when the session both shows pinned
        // enforcers in the right panel and groups by key organogram; if either is false, the flag
        // is false.
        getInformationAndLocationList.EnforcersKeyLocationGroup = await _resourceEnforcementRepository.GetEnforcersKeyLocationGroup(collectLastEnforcementInfoForEachKeyLocation);

        return getInformationAndLocationList;
    }

    public async Task<MissionToAutoOpenContract?> GetMissionToAutoOpen(GetMissionSearchContract missionSearchContract, bool isEls)
    {
        //Get Query Contract
        var license = await _licenseService.GetLicense();
        // Unlike CreateInformationAndMissionList, this reads the session through
        // CurrentUserSession and builds the query without overriding the security context.
        var getMissionQueryContract = await MissionListHelper.GetMissionQueryContract(missionSearchContract, isEls, _userSessionManager.CurrentUserSession.ZoomPriority, license.Features.TrainingSimulationEnabled, license.Super);

        //Get IQueryable mission
        var querableMissions = await GetQuerableMission(getMissionQueryContract, missionSearchContract.CommandCenterSenderCode, license.Super);

        //Get organogramAreas
        var organogramIds = missionSearchContract.SelectedOrganograms.ConvertAll(x => x.Id);
        //If current user doesn't have Super license he should see the missions in his zoom and the missions with dependency to his key locations.
        var missionToOpen = new MissionToAutoOpenContract();
        // This branch mirrors the list search, except that the Super flag is also forwarded to the
        // auto-open lookup.
        if (!license.Super)
        {
            //Get LocationAreas with parent key location
            var locationAreas = await GetLocationAreaIds(organogramIds);
            // In this branch license.Super is false.
            missionToOpen = await _missionDocumentRepository.GetMissionSearchForAutoOpen(querableMissions, locationAreas, license.Super);
        }
        else
        {
            // In this branch license.Super is true, and the area collection passed is empty.
            missionToOpen = await _missionDocumentRepository.GetMissionSearchForAutoOpen(querableMissions, new(), license.Super);
        }

        // Holds whatever the repository returned for the chosen branch; the empty contract created
        // above is always replaced.
        return missionToOpen;
    }

    #region Mission State history

    /// <summary>
    /// An unknown id gives an empty list. Otherwise, count caps how many of the newest entries come
    /// back.
    /// </summary>
    public async Task<List<MissionStateHistoryContract>> GetMissionStateHistory(Guid id, int count)
    {
        var states = new List<MissionStateHistoryContract>();
        var mission = await _missionRepository.
            GetMany(x => x.Id == id).
            Include(x => x.MissionStateHistory).
                ThenInclude(x => x.UpdatedByNavigation).
                ThenInclude(x => x!.Person).
            FirstOrDefaultAsync();

        // No mission matches the id, so the empty list is returned without mapping.
        if (mission == null)
        {
            return states;
        }

        // Each history entry is mapped from three MissionMap lookups keyed by enum type names: the
        // mission's current state, the entry's state and the entry's change reason. Each target
        // property falls back to an empty contract when its guarding navigation is null.
        states = (from h in mission.MissionStateHistory
                  let missionStateHistory = _applicationMapsContainer.MissionMap.GetMapFor<MissionStateHistoryContract>().From(mission.MissionState?.Type.ToString())
                  let missionStateAction = _applicationMapsContainer.MissionMap.GetMapFor<MissionStateHistoryContract>().From(h.State?.Type.ToString())
                  let missionStateReason = _applicationMapsContainer.MissionMap.GetMapFor<MissionStateHistoryContract>().From(h.StateChangeReason?.Type.ToString())
                  select new MissionStateHistoryContract(h)
                  {
                      MissionId = mission.Id,
                      CurrentState = mission.MissionState is not null ? missionStateHistory.CloneTo<MissionStateHistoryContract>() : new MissionStateHistoryContract(),
                      NewState = h.MissionState is not null ? missionStateReason.CloneTo<MissionStateHistoryContract>() : new MissionStateHistoryContract(),
                      UpdatedByFirstname = h.UpdatedByNavigation?.Person.FirstName ?? "",
                      UpdatedByLastname = h.UpdatedByNavigation?.Person.LastName ?? "",
                      ChangeReason = h.StateChangeReason is not null ? missionStateAction.CloneTo<MissionStateHistoryContract>() : new MissionStateHistoryContract(),
                  }).
                  OrderByDescending(x => x.UpdateDate).
                  Take(count).
                  ToList();
        // Ordering and the count limit are applied before Post, so Post only sees the trimmed
        // list.
        states = Post(states);
        return states;
    }
    #endregion

    /// <summary>
    /// A null entityIds exports every mission that is not deleted. A mission counts as not deleted
    /// when its DeleteDate is null or the default value.
    /// </summary>
    public async Task<IList<MissionFormImportInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
    {
        // Filled by CreateMissionContract with referenced ids grouped by resolve type, then read
        // by PrepareDependencies, so contract creation must finish first.
        var dependenciesReferenceId = new Dictionary<Enums.ResolveTypeEnum, List<Guid>>();
        var progressId = await _progressHandlerService.CreateProgressAndPublishInfo(new CreateProgressForWorkerDto("missionExport"));
        // The new progress entry is reset before any loading starts.
        await _progressHandlerService.UpdateProgressAndPublishInfo(new UpdateProgressForWorkerDto(progressId, "missionExportProgress", reset: true));
        
        var missions = await _missionRepository.GetMany(x => (entityIds == null || entityIds.Contains(x.Id)) && (x.DeleteDate == null || x.DeleteDate == default))
            .Include(x => x.Priority)
            .Include(x => x.DepartmentStation)
            .Include(x => x.MissionSmokeDiverDepartmentStation)
            .Include(x => x.MissionCategoryRelation)
            .Include(x => x.MissionState)
            .Include(x => x.MissionType)
            .Include(x => x.MissionDepartmentStation)
            .Include(x => x.Documents)
            .ThenInclude(x => x.DocumentTypeRelation).ToListAsync();

        // Every mission shares the same dependency dictionary, so the ids from all missions are
        // collected in one place.
        var contracts = await missions.SelectAsync(async m => await CreateMissionContract(m, dependenciesReferenceId));
        await _progressHandlerService.UpdateProgressAndPublishInfo(new UpdateProgressForWorkerDto(progressId, "missionExportLoadComplete"));
        
        // Progress updates from dependency preparation are forwarded to the progress handler under
        // the same progress id.
        await MissionEventDependencyHelper.PrepareDependencies(dependenciesReferenceId, this.GetDictionary, async (p) => { await _progressHandlerService.UpdateProgressAndPublishInfo(p); }, progressId);


        // The reset together with the completed flag marks the export as done before the contracts
        // are returned.
        await _progressHandlerService.UpdateProgressAndPublishInfo(new UpdateProgressForWorkerDto(progressId, "missionExportComplete", reset: true, isCompleted: true));
      
        return contracts;
    }
}
