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
    #region Import

    public async Task<IList<MissionFormImportInputContract>> GetExportMissionFormImportInputContractsAsync(List<Guid> entityIds)
    {
        // Deleted missions are always left out, whatever ids are passed.
        Expression<Func<Mission, bool>> predicate = m => m.DeleteDate == null;

        if (entityIds != null && entityIds.Any())
        {
            // The id and DiaverSimulation filters apply only when ids are given, so an empty or
            // null list can still include simulation missions.
            predicate = predicate.And(s => entityIds.Contains(s.Id) && s.MissionType != MissionTypeEnum.Training);
        }

        var query = _missionRepository
            .GetMany(predicate, "OrganogramAreas", "District")
            .Include(m => m.MissionEnforcementInformation)
            .Include(m => m.ElsMissionTakeOverHistories)
            .Include(m => m.MissionShareConfigurations);

        // A null list returns only Id and the "year - YearId" label for every undeleted mission,
        // with no events or dependencies; an empty list instead takes the full export path over
        // all undeleted missions.
        if (entityIds == null)
        {
            return await query.Select(m =>
                new MissionFormImportInputContract()
                {
                    Id = m.Id,
                    GlobaYearId = string.Format("{0} - {1}", m.StartDate.Year, m.YearId),
                }).ToListAsync();
        }

        var missions = new List<MissionFormImportInputContract>();
        // Each mission gets its own dependency map, so the resolved references never mix between
        // missions in one export.
        foreach (var entity in await query.Select(m => m).ToListAsync())
        {
            // GlobaYearId stays empty on the full export path; only the null-list path fills it.
            var reference = new MissionFormImportInputContract()
            {
                Id = entity.Id,
                GlobaYearId = ""
            };

            var dependenciesReference =
                new Dictionary<ResolveTypeEnum, List<Guid>>();
            // GetMissionEvents fills dependenciesReference as it goes, so it must run before the
            // map is read below.
            reference.MissionEvents = await GetMissionEvents(entity, dependenciesReference);

            var kv = new Dictionary<ResolveTypeEnum, Dictionary<Guid, string>>();
            foreach (var keyValuePair in dependenciesReference)
            {
                if (!kv.ContainsKey(keyValuePair.Key))
                    kv.Add(keyValuePair.Key, new Dictionary<Guid, string>());
                // This replaces the empty dictionary added just above, so the ContainsKey check
                // only guards the first insert for a key.
                kv[keyValuePair.Key] = GetDictionary(keyValuePair);
            }

            reference.DependenciesReference = kv;
            missions.Add(reference);
        }

        return missions;
    }

    #endregion

    public async Task<GetMissionListFiltersContract> GetFilters()
    {
        // Els missions are kept out of the keyword and definition choices.
        var alarmKeywords = await GetDistinctValues<string>(x => x.AlarmKeyword,
            x => !string.IsNullOrEmpty(x.AlarmKeyword) && x.MissionCategory != MissionCategoryEnum.Els);
        var alarmDefinitions = await GetDistinctValues<string>(x => x.AlarmDefinition,
            x => !string.IsNullOrEmpty(x.AlarmDefinition) && x.MissionCategory != MissionCategoryEnum.Els);
        // Missions with an empty creator id are skipped so the creator filter holds only real
        // users.
        var creators = await GetDistinctValues<string>(x => x.CreatorUser.Name,
            x => x.CreatorUserId != Guid.Empty);
        var license = await _licenseService.GetLicense();

        var filter = new GetMissionListFiltersContract
        {
            AlarmKeyword = alarmKeywords,
            MissionTypes = EnumHelper.GetEnumContractList<MissionTypeEnum>(MissionTypeEnumHelper.GetMissionTypesForFilter()),
            ElsMissionTypes = ElsMissionTypeEnumHelper.GetElsMissionTypesForFilter(license, false),
            MissionCategories = EnumHelper.GetEnumContractList<MissionCategoryEnum>(
                MissionCategoryEnumHelper.GetMissionCategories(license.Features.TrainingSimulationEnabled)),
            MissionState = MissionStateLabelHelper.GetMissionStates(IsCurrentUserAdmin()),
            MultiMissionState = EnumHelper.GetEnumContractList<MissionStateEnum>(MissionStateEnumHelper.AllMissionStatesMultiMissionList),
            AlarmDefinition = alarmDefinitions,
            Creator = creators,
            ExpandedCategory = MissionCategoryEnum.Mission,
            DepartmentStations = new List<Guid>()
        };

        return filter;
    }

    public async Task<GetInformationAndMissionListContract> CreateInformationAndMissionList(GetMissionSearchContract missionSearchContract, bool isEls)
    {
        var getInformationAndLocationList = new GetInformationAndMissionListContract();
        // Server operation rights are read before the security override so they reflect the
        // caller, not the overridden session.
        var wasServerAllowed = await _userSessionManager.AllowedServerOperations;
        var userSession = await _userSessionManager.UserSession;
        var license = await _licenseService.GetLicense();
        // Queries inside this block run under the user's own session, so the mission list follows
        // that user's rights.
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
                // Without a Super license the search is limited to the location areas under the
                // selected organograms, covering missions in the user's zoom and those depending
                // on key locations.
                getInformationAndLocationList.MissionList = await _missionDocumentRepository.GetMissionSearch(querableMissions, locationAreas);

            }
            else
            {
                // An empty area list is passed for Super licenses, so no area limit is applied.
                getInformationAndLocationList.MissionList = await _missionDocumentRepository.GetMissionSearch(querableMissions, new());

            }
        }

        //Get EnforcersKeyLocationGroup
        var collectLastEnforcementInfoForEachKeyLocation = userSession.RightPanelPinnedEnforcersShow && userSession.GroupByKeyOrganogram;
        // The enforcer groups are fetched outside the override and do not depend on the search;
        // they use the last enforcement per key location only when pinned enforcers are shown and
        // grouped by key organogram.
        getInformationAndLocationList.EnforcersKeyLocationGroup = await _resourceEnforcementRepository.GetEnforcersKeyLocationGroup(collectLastEnforcementInfoForEachKeyLocation);

        return getInformationAndLocationList;
    }

    public async Task<MissionToAutoOpenContract?> GetMissionToAutoOpen(GetMissionSearchContract missionSearchContract, bool isEls)
    {
        //Get Query Contract
        var license = await _licenseService.GetLicense();
        // This reads the session through CurrentUserSession and sets no security override, unlike
        // the list call.
        var getMissionQueryContract = await MissionListHelper.GetMissionQueryContract(missionSearchContract, isEls, _userSessionManager.CurrentUserSession.ZoomPriority, license.Features.TrainingSimulationEnabled, license.Super);

        //Get IQueryable mission
        var querableMissions = await GetQuerableMission(getMissionQueryContract, missionSearchContract.CommandCenterSenderCode, license.Super);

        //Get organogramAreas
        var organogramIds = missionSearchContract.SelectedOrganograms.ConvertAll(x => x.Id);
        //If current user doesn't have Super license he should see the missions in his zoom and the missions with dependency to his key locations.
        var missionToOpen = new MissionToAutoOpenContract();
        // Same area rule as the mission list; the Super flag is also passed to the repository.
        if (!license.Super)
        {
            //Get LocationAreas with parent key location
            var locationAreas = await GetLocationAreaIds(organogramIds);
            missionToOpen = await _missionDocumentRepository.GetMissionSearchForAutoOpen(querableMissions, locationAreas, license.Super);
        }
        else
        {
            missionToOpen = await _missionDocumentRepository.GetMissionSearchForAutoOpen(querableMissions, new(), license.Super);
        }

        return missionToOpen;
    }
}
