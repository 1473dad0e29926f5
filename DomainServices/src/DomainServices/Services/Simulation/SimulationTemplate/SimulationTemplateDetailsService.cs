/*
 * Loads and saves the details of a simulation mission, and duplicates a whole simulation. Reading
 * returns the alarm keyword, alarm detail and district lookup lists, together with either an
 * existing mission's values or defaults for a new one. Time limits are given in hours, and the
 * defaults come from the site's maximum mission time. Saving edits the mission when an id is given
 * and creates it otherwise, then notifies clients of a simulation change. Duplicating saves the
 * submitted details as a new mission inside a transaction scope, then clones the source mission's
 * items, organogram, resources, maps and CRM shifts onto it before committing.
 */
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Templates.CrmShift;
using DomainServices.Interfaces.Templates.Map;
using DomainServices.Interfaces.Templates.Organogram;
using DomainServices.Interfaces.Templates.Resource;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Simulation.SimulationTemplate;

/// <summary>
/// Holds no state beyond the readonly services set in the constructor, so every method works only
/// through those dependencies.
/// </summary>
public class SimulationTemplateDetailsService : ISimulationTemplateDetailsService
{
    private readonly IMissionSubservice missionSubservice;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<AlarmDetail> alarmDetailRepository;
    private readonly IRepository<AlarmKeyword> alarmKeywordRepository;
    private readonly IRepository<District> districtRepository;
    private readonly IRepository<Mission> missionRepository;
    private readonly ISiteSettingsProvider siteSettingsProvider;
    private readonly ISimulationTemplateCloneItemService simulationTemplateCloneItemService;
    /// <summary>
    /// Supplies the transaction scopes opened by AddSimulation and Duplicate.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IResourceTemplateSubservice resourceTemplateSubservice;
    private readonly IOrganogramTemplateSubservice organogramTemplateSubservice;
    private readonly IMapTemplateSubservice mapTemplateSubservice;
    private readonly ISimulationChangeClientNotifier simulationChangeClientNotifier;
    private readonly ISimulationTemplateValidationService simulationTemplateValidationService;
    private readonly ISimulationWeatherService simulationWeatherService;
    private readonly ICrmShiftScheduleTemplateSubservice crmShiftScheduleTemplateSubservice;

    /// <summary>
    /// Only stores the injected services; no argument is checked for null here.
    /// </summary>
    public SimulationTemplateDetailsService(
        ICrmShiftScheduleTemplateSubservice crmShiftScheduleTemplateSubservice,
        IUserSessionManager userSessionManager,
        IMissionSubservice missionSubservice,
        IRepository<AlarmDetail> alarmDetailRepository,
        IRepository<AlarmKeyword> alarmKeywordRepository,
        IRepository<District> districtRepository,
        IRepository<Mission> missionRepository,
        ISiteSettingsProvider siteSettingsProvider,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ISimulationTemplateCloneItemService simulationTemplateCloneItemService,
        IResourceTemplateSubservice resourceTemplateSubservice,
        IOrganogramTemplateSubservice organogramTemplateSubservice,
        IMapTemplateSubservice mapTemplateSubservice,
        ISimulationChangeClientNotifier simulationChangeClientNotifier,
        ISimulationTemplateValidationService simulationTemplateValidationService,
        ISimulationWeatherService simulationWeatherService)
    {
        this.userSessionManager = userSessionManager;
        this.missionSubservice = missionSubservice;
        this.alarmDetailRepository = alarmDetailRepository;
        this.alarmKeywordRepository = alarmKeywordRepository;
        this.districtRepository = districtRepository;
        this.missionRepository = missionRepository;
        this.siteSettingsProvider = siteSettingsProvider;
        this.simulationTemplateCloneItemService = simulationTemplateCloneItemService;
        this.dataContextProvider = dataContextProvider;
        this.resourceTemplateSubservice = resourceTemplateSubservice;
        this.organogramTemplateSubservice = organogramTemplateSubservice;
        this.mapTemplateSubservice = mapTemplateSubservice;
        this.simulationChangeClientNotifier = simulationChangeClientNotifier;
        this.simulationTemplateValidationService = simulationTemplateValidationService;
        this.simulationWeatherService = simulationWeatherService;
        this.crmShiftScheduleTemplateSubservice = crmShiftScheduleTemplateSubservice;
    }

    public async Task<GetSimulationDetailsContract> GetSimulationDetails(
        GetSimulationDetailsSearchContract simulationDetailsSearchContract)
    {
        // The three lookup lists are loaded for both branches, so the form gets its choice lists
        // whether it shows an existing mission or a blank one.
        var alarmKeywords = await GetAlarmKeywords();
        var alarmDetails = await GetAlarmDetails();
        var districts = await districtRepository.GetAll().ToListAsync();

        // A mission id selects the stored mission's values; without one, the caller gets defaults
        // for a new simulation.
        if (simulationDetailsSearchContract.MissionId != null)
        {
            return await GetExistingSimulationDetailsContract(
                simulationDetailsSearchContract, alarmKeywords, alarmDetails, districts);
        }

        return await GetEmptySimulationDetailsContract(alarmKeywords, alarmDetails, districts);
    }

    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> SaveSimulationDetails(
        Guid? id,
        SimulationDetailsContract simulationDetailsContract)
    {
        // The session supplies the department station that is passed on to the mission create or
        // edit call.
        var currentUser = await userSessionManager.GetCurrentUserSession();

        if (simulationDetailsContract.DistrictId != null)
        {
            await districtRepository.GetFirstOrDefaultAsync(s => s.Id == simulationDetailsContract.DistrictId);
        }

        // A null id means a new simulation: AddSimulation creates the mission, and its id replaces
        // the null so the result carries the new id.
        if (id != null)
        {
            await EditSimulation(id, simulationDetailsContract, currentUser);
        }
        else
        {
            id = await AddSimulation(simulationDetailsContract, currentUser);
        }

        // Clients are notified only after the add or edit has returned; if either throws, no
        // notification is sent.
        await simulationChangeClientNotifier.Notify(new SimulationChangeEvent
        {
            ActionType = ActionTypeEnum.Update,
        });

        // No failure result is built here; whenever execution reaches this line it reports success
        // with an empty message.
        return new DomainServices.Contracts.Common.AddOperationResultContract(id, true, "");
    }

    private async Task<GetSimulationDetailsContract> GetExistingSimulationDetailsContract(
        GetSimulationDetailsSearchContract simulationDetailsSearchContract,
        List<AlarmKeywordContract> alarmKeywords,
        List<AlarmDetailContract> alarmDetails,
        List<District> districts)
    {
        // The mission is read by the id from the search, and the code below uses it without a null
        // check, so the id must name an existing mission.
        var missionSimulation = await missionRepository.GetFirstOrDefaultAsync(
            s => s.Id == simulationDetailsSearchContract.MissionId);
        // When duplicating, the suffix is the number of missions whose keyword contains this
        // mission's keyword, and that count includes the mission itself. For keyword "Fire" with
        // one earlier copy "Fire(1)", both match, so the suggested keyword becomes "Fire(2)".
        // Without duplication the count query is skipped and the value is 0.
        var countPostfix = simulationDetailsSearchContract.Duplication
            ? await missionRepository
                .GetMany(m => m.AlarmKeyword.Contains(missionSimulation.AlarmKeyword))
                .CountAsync()
            : 0;

        // The Keyword assignment also writes the suffixed keyword back onto the loaded entity's
        // AlarmKeyword, and that changed value is what the contract receives. The helper splits
        // the duration into whole days and remaining hours. A missing start date becomes
        // DateTime's default value, and each stored minute limit is converted to hours for the
        // form.
        var simulationDetailsContract = new GetSimulationDetailsContract
        {
            AlarmKeywords = alarmKeywords,
            AlarmDetails = alarmDetails,
            Districts = districts
                .Select(s => new DistrictContract
                {
                    Id = s.Id,
                    Name = s.Name
                })
                .ToList(),
            AlarmDetail = missionSimulation.AlarmDetail,
            Keyword = missionSimulation.AlarmKeyword =
                missionSimulation.AlarmKeyword + (simulationDetailsSearchContract.Duplication
                    ? $"({countPostfix})"
                    : ""),
            DistrictId = missionSimulation.DistrictId,
            Definition = missionSimulation.AlarmDefinition,
            Description = missionSimulation.Description,
            Hours = MissionSimulationDateTimeHelper.GetDurationRestHours(missionSimulation),
            Days = MissionSimulationDateTimeHelper.GetDurationTotalDays(missionSimulation),
            StartDateTime = missionSimulation.SimulationStartDate ?? default(DateTime),
            MaxTimeFire = global::Common.DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeFireInMinutes),
            MaxTimeUsar = global::Common.DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeUsarInMinutes),
            MaxTimeEMS = global::Common.DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeEMSInMinutes),
            MaxTimePolice = global::Common.DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimePoliceInMinutes),
            MaxTimeArmy = global::Common.DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeArmyInMinutes),
            MaxTimeOther = global::Common.DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeOtherInMinutes),
            MapAddress = missionSimulation.MapAddress,
            MapLatitude = missionSimulation.MapLatitude,
            MapLongitude = missionSimulation.MapLongitude,
        };

        return simulationDetailsContract;
    }

    private async Task<GetSimulationDetailsContract> GetEmptySimulationDetailsContract(
        List<AlarmKeywordContract> alarmKeywords,
        List<AlarmDetailContract> alarmDetails,
        List<District> districts)
    {
        // A new simulation starts with every service's time limit set to the site default, the
        // start time at the current UTC minute, and a duration of one day and zero hours. The
        // keyword, district, definition, description and map fields stay unset.
        var maxMissionTime = await GetMaxMissionTime();

        return new GetSimulationDetailsContract
        {
            AlarmKeywords = alarmKeywords,
            AlarmDetails = alarmDetails,
            StartDateTime = global::Common.DateTimeHelper.StartOfMinute(DateTime.UtcNow),
            MaxTimeArmy = maxMissionTime,
            MaxTimeEMS = maxMissionTime,
            MaxTimeFire = maxMissionTime,
            MaxTimeOther = maxMissionTime,
            MaxTimePolice = maxMissionTime,
            MaxTimeUsar = maxMissionTime,
            Hours = 0,
            Days = 1,
            AlarmDetail = string.Empty,
            Districts = districts
                .Select(s => new DistrictContract
                {
                    Id = s.Id,
                    Name = s.Name
                })
                .ToList(),
        };
    }

    private async Task<Guid> AddSimulation(SimulationDetailsContract simulationDetailsContract,
        DomainServices.Contracts.Security.UserSessionContract currentUser)
    {
        // The site default fills any time limit the caller left null, so each limit on the created
        // mission has a value.
        var maxMissionTime = await GetMaxMissionTime();

        // Hours and Days stay null when absent. The district is stored by name, looked up from the
        // given id; it is null when no district id is given or when no district has that id.
        var model = new DomainServices.Dto.Missions.AddEditMissionDto
        {
            Detail = simulationDetailsContract.AlarmDetail,
            Definition = simulationDetailsContract.Definition,
            Description = simulationDetailsContract.Description,
            Keyword = simulationDetailsContract.Keyword,
            MapAddress = simulationDetailsContract.MapAddress,
            MapLatitude = simulationDetailsContract.MapLatitude,
            MapLongitude = simulationDetailsContract.MapLongitude,
            MaxTimeArmy = simulationDetailsContract.MaxTimeArmy ?? maxMissionTime,
            MaxTimeEMS = simulationDetailsContract.MaxTimeEMS ?? maxMissionTime,
            MaxTimeFire = simulationDetailsContract.MaxTimeFire ?? maxMissionTime,
            MaxTimeOther = simulationDetailsContract.MaxTimeOther ?? maxMissionTime,
            MaxTimePolice = simulationDetailsContract.MaxTimePolice ?? maxMissionTime,
            MaxTimeUsar = simulationDetailsContract.MaxTimeUsar ?? maxMissionTime,
            SimulationDurationHours = simulationDetailsContract.Hours ?? default(int?),
            SimulationDurationDays = simulationDetailsContract.Days ?? default(int?),
            MissionType = MissionTypeEnum.Standard,
            MissionCategory = MissionCategoryEnum.Simulation,
            SimulationStartDate = simulationDetailsContract.StartDateTime,
            District = simulationDetailsContract.DistrictId is null
                ? null
                : await districtRepository.GetMany(s => s.Id == simulationDetailsContract.DistrictId)
                    .Select(s => s.Name).FirstOrDefaultAsync(),
        };

        // The mission and its weather record are created in one transaction scope, which is
        // committed only after both calls have returned. The scope is disposed when the method
        // exits.
        using var scope = dataContextProvider.CreateTransactionScope();
        var result = await missionSubservice.CreateMission(model, currentUser.DepartmentStationId);

        // Only the mission id is set, so the new simulation's weather record gets whatever other
        // values SimulationWeatherContract holds by default.
        await simulationWeatherService.AddOrUpdate(new SimulationWeatherContract
        {
            MissionId = result.Id
        });

        await scope.CommitAsync();

        return result.Id;
    }

    /// <summary>
    /// Reads the site setting ResourceMaxMissionTime as an integer number of minutes and converts
    /// it to hours, the unit the contracts use for every time limit.
    /// </summary>
    private async Task<int> GetMaxMissionTime()
    {
        var maxMissionTime = global::Common.DateTimeHelper.ConvertMinutesToHours(
            await siteSettingsProvider.GetValueAsync<int>(x => x.ResourceMaxMissionTime));
        return maxMissionTime;
    }

    private async Task EditSimulation(
        Guid? id,
        SimulationDetailsContract simulationDetailsContract,
        DomainServices.Contracts.Security.UserSessionContract currentUser)
    {
        var maxMissionTime = await GetMaxMissionTime();

        // Validation against the existing template runs first, before the DTO is built or
        // EditMission is called. The id is dereferenced with !, which holds because
        // SaveSimulationDetails calls this only when id is not null.
        await simulationTemplateValidationService.ValidateSimulationTemplate(simulationDetailsContract, id!.Value);

        // Each time limit is passed in hours and EditMission converts it to minutes. A missing
        // limit falls back to the site default.
        var model = new DomainServices.Dto.Missions.AddEditMissionDto
        {
            Id = id,
            Detail = simulationDetailsContract.AlarmDetail,
            Definition = simulationDetailsContract.Definition,
            Description = simulationDetailsContract.Description,
            Keyword = simulationDetailsContract.Keyword,
            MapAddress = simulationDetailsContract.MapAddress,
            MapLatitude = simulationDetailsContract.MapLatitude,
            MapLongitude = simulationDetailsContract.MapLongitude,
            MaxTimeArmy = simulationDetailsContract.MaxTimeArmy ?? maxMissionTime,
            MaxTimeEMS = simulationDetailsContract.MaxTimeEMS ?? maxMissionTime,
            MaxTimeFire = simulationDetailsContract.MaxTimeFire ?? maxMissionTime,
            MaxTimeOther = simulationDetailsContract.MaxTimeOther ?? maxMissionTime,
            MaxTimePolice = simulationDetailsContract.MaxTimePolice ?? maxMissionTime,
            MaxTimeUsar = simulationDetailsContract.MaxTimeUsar ?? maxMissionTime,
            SimulationDurationHours = simulationDetailsContract.Hours ?? default(int?),
            SimulationDurationDays = simulationDetailsContract.Days ?? default(int?),
            MissionType = MissionTypeEnum.Standard,
            MissionCategory = MissionCategoryEnum.Simulation,
            SimulationStartDate = simulationDetailsContract.StartDateTime,
            District = simulationDetailsContract.DistrictId is null
                ? null
                : await districtRepository.GetMany(s => s.Id == simulationDetailsContract.DistrictId)
                    .Select(s => s.Name).FirstOrDefaultAsync(),
        };

        // Unlike AddSimulation, the edit opens no transaction scope of its own and creates no
        // weather record.
        await missionSubservice.EditMission(model, currentUser.DepartmentStationId);
    }

    /// <summary>
    /// Projects every alarm detail to an id and name pair; the query runs when the caller awaits
    /// the returned task.
    /// </summary>
    private Task<List<AlarmDetailContract>> GetAlarmDetails()
    {
        return alarmDetailRepository.GetAll()
            .Select(a => new DomainServices.Contracts.Missions.AlarmDetailContract
            {
                Id = a.Id,
                Name = a.Name,
            }).ToListAsync();
    }

    /// <summary>
    /// Projects every alarm keyword with its keyword text, mission type and life-in-danger flag, so
    /// these values travel with each choice in the list.
    /// </summary>
    private Task<List<AlarmKeywordContract>> GetAlarmKeywords()
    {
        return alarmKeywordRepository.GetAll()
            .Select(a => new DomainServices.Contracts.Missions.AlarmKeywordContract
            {
                Id = a.Id,
                Name = a.Name,
                Keyword = a.Keyword,
                MissionType = a.MissionType,
                IsLifeInDanger = a.IsLifeInDanger,
            }).ToListAsync();
    }

    /// <summary>
    /// Creates a new simulation from the submitted details, then copies onto it the contents of the
    /// mission with the given id.
    /// </summary>
    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> Duplicate(Guid id,
        SimulationDetailsContract simulationDetailsContract)
    {
        // This outer scope spans the save, which opens its own scope inside AddSimulation, and
        // every cloning step. It is committed only after all of them return.
        using var scope = dataContextProvider.CreateTransactionScope();
        // Passing null forces the add path, so the copy always becomes a new mission and never
        // overwrites the source.
        var result = await SaveSimulationDetails(null, simulationDetailsContract);

        await DuplicateSimulationItems(id, result);
        // Clients are notified a second time here, after cloning; the save above already sent one
        // notification before the cloned items existed.
        await simulationChangeClientNotifier.Notify(new SimulationChangeEvent
        {
            ActionType = ActionTypeEnum.Update,
        });

        await scope.CommitAsync();

        return result;
    }

    private async Task DuplicateSimulationItems(Guid id, DomainServices.Contracts.Common.AddOperationResultContract result)
    {
        // Cloning runs only when the save returned an id; the pattern binds that id to resId as a
        // non-nullable Guid.
        if (result is { Id: { } resId })
        {
            // The same source-to-target pairing and the same configuration are handed to every
            // clone step below.
            var clonedEntity = GetClonedEntityDto(id, resId);
            var cloneConfiguration = GetCloneConfigurationDto();

            // The steps run one after another in this order, each awaited before the next starts.
            await simulationTemplateCloneItemService.CloneSimulationItems(clonedEntity, cloneConfiguration);
            await organogramTemplateSubservice.CreateTemplate(clonedEntity, cloneConfiguration);
            await resourceTemplateSubservice.CloneResources(clonedEntity, cloneConfiguration, false);
            await mapTemplateSubservice.CloneMaps(clonedEntity, cloneConfiguration);
            await crmShiftScheduleTemplateSubservice.CloneCrmShifts(clonedEntity, cloneConfiguration);
        }
    }

    private static DomainServices.Dto.Templates.CloneConfigurationDto GetCloneConfigurationDto()
    {
        // Configures a mission-level clone with resources, organogram items, maps and CRM shifts
        // all enabled.
        return new DomainServices.Dto.Templates.CloneConfigurationDto(global::Common.Enums.CloneTypeEnum.Mission)
        {
            CloneResources = true,
            CloneOrganogramItems = true,
            CloneMaps = true,
            CloneCrmShifts = true,
        };
    }

    private static DomainServices.Dto.Templates.ClonedEntityDto GetClonedEntityDto(Guid id, Guid clonedMissionId)
    {
        // Pairs the source mission id with the id of the newly created copy in a single
        // ClonedMission entry.
        return new DomainServices.Dto.Templates.ClonedEntityDto
        {
            ClonedMission = new DomainServices.Dto.Templates.ClonedEntityInfo(id, clonedMissionId),
        };
    }
}
