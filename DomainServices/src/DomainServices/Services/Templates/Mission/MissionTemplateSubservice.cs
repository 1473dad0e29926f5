/*
 * Creates, copies and edits mission templates, and starts missions from them. Each create or use
 * path records a source and target mission pair in ClonedEntityDto.ClonedMission, which the other
 * template subservices then read to copy child data into the target. Full copies go through
 * CreateEntityCopy, which always performs a Total clone and makes the current session's user and
 * department station the owner. SaveTemplateDetails is a separate path that builds an
 * AddEditMissionDto and hands it to the mission subservice. In that path, MaxTime values missing
 * from the request fall back to a site setting.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation;
using DomainServices.Dto.Missions;
using DomainServices.Dto.Synchronization.Mission;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Templates.Mission;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Templates.Mission;

internal class MissionTemplateSubservice : IMissionTemplateSubservice
{
    private readonly IMissionSubservice _missionSubservice;
    private readonly ISiteSettingsProvider _siteSettingsProvider;
    private readonly IRepository<DomainModel.Entitites.Mission> _missionRepository;
    private readonly IUserSessionManager _userSessionManager;
    private readonly IMissionYearCalculationSubservice _missionYearCalculator;

    public MissionTemplateSubservice(IMissionSubservice missionSubservice,
                                     ISiteSettingsProvider siteSettingsProvider,
                                     IRepository<DomainModel.Entitites.Mission> missionRepository,
                                     IUserSessionManager userSessionManager,
                                     IMissionYearCalculationSubservice missionYearCalculator,
                                     IMissionSynchronizationSubservice missionSynchronizationSubservice)
    {
        _missionSubservice = missionSubservice;
        _siteSettingsProvider = siteSettingsProvider;
        _missionRepository = missionRepository;
        _userSessionManager = userSessionManager;
        _missionYearCalculator = missionYearCalculator;
    }

    /* Création d'un nouveau gabarit */
    public async Task<DomainModel.Entitites.Mission> CreateMissionTemplate(Guid missionId, ClonedEntityDto clonedEntityDto)
    {
        var source = await _missionRepository.GetSingleByIdAsync(missionId);
        var missionCopy = await CreateEntityCopy(source);
        // The copy is marked MissionTemplate so that GetTemplateMission will find it later.
        missionCopy.MissionCategory = MissionCategoryEnum.MissionTemplate;

        // ClonedMission must be filled before the other template subservices run, since they read
        // its source and target ids.
        clonedEntityDto.ClonedMission = new ClonedEntityInfo(missionId, await _missionRepository.AddAsync(missionCopy));
        clonedEntityDto.MissionDto = CreateMissionDtoFromEntity(missionCopy);

        return missionCopy;
    }

    /* Utilisation d'un gabarit existant */
    public async Task UseMissionTemplate(Guid templateId, ClonedEntityDto clonedEntityDto)
    {
        // Only an active MissionTemplate or OrganogramTemplate mission matches.
        var templateMission = await GetTemplateMission(templateId);
        var missionCopy = await CreateEntityCopy(templateMission);

        // StartDate is the time of use, so the new mission starts now rather than at the
        // template's date.
        missionCopy.StartDate = DateTime.UtcNow;
        missionCopy.MissionState = MissionStateEnum.Active;
        // The year is worked out for the current time and the Mission category, so it matches the
        // category set two lines below rather than the template's own.
        missionCopy.YearId = await _missionYearCalculator.CalculateMissionYearId(DateTime.UtcNow, MissionCategoryEnum.Mission, 0);
        missionCopy.GlobalYearId = missionCopy.YearId;
        missionCopy.MissionCategory = MissionCategoryEnum.Mission;

        // ClonedMission pairs the template's id with the new mission, so child data is copied from
        // the template into the new mission.
        clonedEntityDto.ClonedMission = new ClonedEntityInfo(templateMission.Id, await _missionRepository.AddAsync(missionCopy));

    }

    /* Utilisation d'un gabarit simplifié */
    public async Task<DomainModel.Entitites.Mission> UseSimplifiedMissionTemplate(Guid templateId, Guid targetMissionId, ClonedEntityDto clonedEntityDto)
    {
        var templateMission = await GetTemplateMission(templateId);
        clonedEntityDto.ClonedMission = new ClonedEntityInfo(templateMission.Id, targetMissionId);
        return templateMission;
    }

    /* Création d'un gabarit simplifié */
    public async Task<DomainModel.Entitites.Mission> CreateSimplifiedMissionTemplate(Guid missionId, string templateName, ClonedEntityDto clonedEntityDto)
    {
        var userSession = await _userSessionManager.GetCurrentUserSession();

        var mission = new DomainModel.Entitites.Mission
        {
            CreatorUserId = userSession.UserId,
            CreatorDepartmentId = userSession.DepartmentStationId,
            Description = templateName,
            MissionType = MissionTypeEnum.Standard,
            MissionCategory = MissionCategoryEnum.OrganogramTemplate
        };

        clonedEntityDto.ClonedMission = new ClonedEntityInfo(missionId, await _missionRepository.AddAsync(mission));
        clonedEntityDto.MissionDto = CreateMissionDtoFromEntity(mission);

        return mission;
    }

    /// <summary>
    /// Throws InvalidOperationException when id is null. Only the mission row is copied, and no
    /// ClonedEntityDto is filled, so no messages or other child data are copied. The returned id is
    /// whatever the copy holds after Add.
    /// </summary>
    public async Task<AddOperationResultContract> DuplicateTemplate(Guid? id)
    {
        var old = await GetTemplateMission(id.Value);
        var source = await GetTemplateMission(id.Value);
        var newTemplate = await CreateEntityCopy(source);
        // Category and type are taken from the template, so a MissionTemplate copy stays a
        // MissionTemplate and an OrganogramTemplate copy stays an OrganogramTemplate.
        newTemplate.MissionCategory = old.MissionCategory;
        newTemplate.MissionType = old.MissionType;

        _missionRepository.Add(newTemplate);

        return new AddOperationResultContract(newTemplate.Id);
    }

    /// <summary>
    /// A present id means edit that template. A null id creates a new one, and the new id replaces
    /// null before the result is built.
    /// </summary>
    public async Task<AddOperationResultContract> SaveTemplateDetails(Guid? id, SimulationDetailsContract simulationDetailsContract)
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();
        if (id.HasValue)
        {
            await EditTemplate(id, simulationDetailsContract, currentUser);
        }
        else
        {
            id = await AddTemplate(simulationDetailsContract, currentUser);
        }

        return new AddOperationResultContract(id ?? Guid.Empty);
    }

    /// <summary>
    /// Reads the site's ResourceMaxMissionTime and passes it through ConvertMinutesToHours. The
    /// result is the fallback for each MaxTime value the request leaves null.
    /// </summary>
    private async Task<int> GetMaxMissionTime()
    {
        var maxMissionTime = await _siteSettingsProvider.GetValueAsync(x => x.ResourceMaxMissionTime);
        return DateTimeHelper.ConvertMinutesToHours(maxMissionTime);
    }

    /// <summary>
    /// Always creates a Standard MissionTemplate for the caller's department station. For example,
    /// if only MaxTimeFire is sent, the other five MaxTime fields take the site fallback.
    /// </summary>
    private async Task<Guid> AddTemplate(SimulationDetailsContract simulationDetailsContract, UserSessionContract currentUser)
    {
        var maxMissionTime = await GetMaxMissionTime();
        var model = new AddEditMissionDto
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
            SimulationDurationHours = simulationDetailsContract.Hours,
            SimulationDurationDays = simulationDetailsContract.Days,
            MissionType = MissionTypeEnum.Standard,
            MissionCategory = MissionCategoryEnum.MissionTemplate,
            SimulationStartDate = simulationDetailsContract.StartDateTime,
            ElsMissionType = simulationDetailsContract.ElsMissionType
        };

        var result = await _missionSubservice.CreateMission(model, currentUser.DepartmentStationId);
        return result.Id;
    }

    private async Task EditTemplate(Guid? id, SimulationDetailsContract simulationDetailsContract, UserSessionContract currentUser)
    {
        var maxMissionTime = await GetMaxMissionTime();
        // As in AddTemplate, the MaxTime values are passed in hours and EditMission converts them
        // to minutes. A missing ElsMissionType becomes the enum default.
        var model = new AddEditMissionDto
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
            SimulationDurationHours = simulationDetailsContract.Hours,
            SimulationDurationDays = simulationDetailsContract.Days,
            MissionType = MissionTypeEnum.Standard,
            MissionCategory = MissionCategoryEnum.MissionTemplate,
            SimulationStartDate = simulationDetailsContract.StartDateTime,
            DateModified = DateTime.UtcNow,
            ElsMissionType = simulationDetailsContract.ElsMissionType.GetValueOrDefault()
        };

        await _missionSubservice.EditMission(model, currentUser.DepartmentStationId, false);
    }

    /// <summary>
    /// Matches on id, a template category and IsActive together, so a regular Mission or an
    /// inactive template is never returned for the given id.
    /// </summary>
    private async Task<DomainModel.Entitites.Mission> GetTemplateMission(Guid templateId)
    {
        return await _missionRepository.GetSingleAsync(x => x.Id == templateId &&
                                                            (x.MissionCategory == MissionCategoryEnum.MissionTemplate ||
                                                             x.MissionCategory == MissionCategoryEnum.OrganogramTemplate) &&
                                                             x.IsActive == true);
    }

    private async Task<DomainModel.Entitites.Mission> CreateEntityCopy(DomainModel.Entitites.Mission source)
    {
        var userSession = await _userSessionManager.GetCurrentUserSession();
        // Always a Total clone, whatever clone type the caller is configured for.
        var clonedMission = EntityCloningHelper.Clone(CloneTypeEnum.Total, source);

        clonedMission.CreatorUserId = userSession.UserId;
        clonedMission.CreatorDepartmentId = userSession.DepartmentStationId;
        // Creator, creator department and main department station are overwritten so the copy
        // belongs to the current session, not to the source's owner.
        clonedMission.MainDepartmentStationId = userSession.DepartmentStationId;

        return clonedMission;
    }

    /// <summary>
    /// Fills only five fields. Callers invoke it after AddAsync, so Id and DateCreated are read as
    /// they stand on the entity at that point.
    /// </summary>
    public AddEditMissionDto CreateMissionDtoFromEntity(DomainModel.Entitites.Mission entity)
    {
        return new AddEditMissionDto
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Description = entity.Description,
            MissionType = entity.MissionType,
            MissionCategory = entity.MissionCategory
        };
    }
}
