/*
 * Creates, edits and initially synchronizes mission records, and sets up the dispatch and command
 * organogram areas that each new mission gets. Creation runs a department permission check, builds
 * the Mission entity from the DTO, assigns a global number, and persists it in AddNewMission
 * together with an enforcement information row and two areas. It then generates an online map,
 * starts synchronization and initializes checklists. Areas are either left with only name and
 * type, reset to defaults, or cloned from the newest area of the same type in another mission of
 * the same main department, depending on the license and a site setting. Edits overwrite the
 * stored mission from the DTO, run synchronization and publish an API edit event before saving,
 * then notify clients. Client events are routed by category: templates, ELS missions and all other
 * missions each go to their own notifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Mission;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Dto.Missions;
using DomainServices.Dto.Synchronization.Mission;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Notifications.Grpc;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using MediatR;
using Microsoft.EntityFrameworkCore;
using RestSharp.Extensions;

namespace DomainServices.Services.Missions
{
    /// <summary>
    /// All fields are readonly collaborators assigned once in the constructor, so the class keeps
    /// no per-call state; every method works on data it loads from the repositories during that
    /// call.
    /// </summary>
    internal class MissionSubservice : IMissionSubservice
    {
        /// <summary>
        /// A factory rather than a handler instance: AddNewMission calls it each time to get a
        /// handler for the initial organogram structure notification.
        /// </summary>
        private readonly Func<INotificationHandler<OrganogramStructureChangeNotification>> _organogrammHandlerfactory;
        private readonly IMissionTemplateChangeClientNotifier _missionTemplateChangeNotifier;
        private readonly IMissionShareService _missionShareService;
        private readonly IMissionPriorityService _missionPriorityService;
        private readonly ISecurityContextProvider _securityContextProvider;
        private readonly IMissionChangeClientNotifier _missionChangeClientNotifier;
        private readonly IRepository<Mission> _missionRepository;
        private readonly IRepository<OrganogramArea> _organogramAreaRepository;
        private readonly IRepository<MissionEnforcementInformation> _missionEnforcementInformationsRepository;
        private readonly IRepository<User> _userRepository;
        private readonly IMissionYearCalculationSubservice _missionYearCalculator;
        private readonly IMissionMapSubservice _missionMapSubservice;
        private readonly IElsMissionChangeClientNotifier _elsMissionChangeClientNotifier;
        private readonly IRepository<District> _districtRepository;
        private readonly IMissionMarkerSubservice _missionMarkerSubservice;
        private readonly IMissionSynchronizationSubservice _missionSynchronizationSubservice;
        private readonly ISiteSettingsProvider _siteSettingsProvider;
        private readonly ILicenseManager _licenseManager;
        private readonly IDepartmentStationService _departmentStationService;
        /// <summary>
        /// Like the organogram factory, this is invoked once per AddNewMission call to get the
        /// handler that receives the Created mission notification.
        /// </summary>
        private readonly Func<INotificationHandler<MissionNotification>> _missionNotificationHandlerFactory;
        private readonly IUserSessionManager _userSessionManager;
        private readonly IMissionCheckListInitializationService _missionCheckListInitializationService;

        public MissionSubservice(
            Func<INotificationHandler<OrganogramStructureChangeNotification>> organogrammHandlerfactory,
            IMissionTemplateChangeClientNotifier missionTemplateChangeNotifier, IMissionShareService missionShareService,
            IMissionPriorityService missionPriorityService, ISecurityContextProvider securityContextProvider,
            IMissionChangeClientNotifier missionChangeClientNotifier, IRepository<Mission> missionRepository,
            IRepository<OrganogramArea> organogramAreaRepository,
            IRepository<MissionEnforcementInformation> missionEnforcementInformationsRepository,
            IRepository<User> userRepository,
            IMissionYearCalculationSubservice missionYearCalculator, IMissionMapSubservice missionMapSubservice,
            IElsMissionChangeClientNotifier elsMissionChangeClientNotifier, IRepository<District> districtRepository,
            IMissionMarkerSubservice missionMarkerSubservice,
            IMissionSynchronizationSubservice missionSynchronizationSubservice,
            ISiteSettingsProvider siteSettingsProvider, ILicenseManager licenseManager,
            IMediator mediator, IDepartmentStationService departmentStationService,
            Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory,
            IUserSessionManager userSessionManager,
            IMissionCheckListInitializationService missionCheckListInitializationService
        )
        {
            _organogrammHandlerfactory = organogrammHandlerfactory;
            _missionTemplateChangeNotifier = missionTemplateChangeNotifier;
            _missionShareService = missionShareService;
            _missionPriorityService = missionPriorityService;
            _securityContextProvider = securityContextProvider;
            _missionChangeClientNotifier = missionChangeClientNotifier;
            _missionRepository = missionRepository;
            _organogramAreaRepository = organogramAreaRepository;
            _missionEnforcementInformationsRepository = missionEnforcementInformationsRepository;
            _userRepository = userRepository;
            _missionYearCalculator = missionYearCalculator;
            _missionMapSubservice = missionMapSubservice;
            _elsMissionChangeClientNotifier = elsMissionChangeClientNotifier;
            _districtRepository = districtRepository;
            _missionMarkerSubservice = missionMarkerSubservice;
            _missionSynchronizationSubservice = missionSynchronizationSubservice;
            _siteSettingsProvider = siteSettingsProvider;
            _licenseManager = licenseManager;
            _departmentStationService = departmentStationService;
            _missionNotificationHandlerFactory = missionNotificationHandlerFactory;
            _userSessionManager = userSessionManager;
            _missionCheckListInitializationService = missionCheckListInitializationService;
        }

        /// <summary>
        /// Only special operations need a right: the department id must be given, must resolve, and its
        /// rights must include SpecialOperations. Any other mission type is always allowed.
        /// </summary>
        public async Task<bool> CheckDepartmentPermissions(MissionTypeEnum missionType, Guid? departmentstationId)
        {
            if (missionType == MissionTypeEnum.SpecialOperation)
            {
                if (departmentstationId == null)
                {
                    return false;
                }

                var department = await _departmentStationService.GetEditForm(departmentstationId.Value);
                if (department == null)
                {
                    return false;
                }

                // The stored DepartmentRights value is cast to the flags enum; HasFlag is true
                // only when every bit of SpecialOperations is set, so a department with other
                // rights but not this one is refused.
                if (((global::Common.Departments.DepartmentRights.EDepartmentRights)department.DepartmentRights).HasFlag(global::Common.Departments.DepartmentRights.EDepartmentRights.SpecialOperations) == false)
                {
                    return false;
                }
            }

            return true;
        }

        private Guid? GetValidParentMissionId(Guid? parentMissionId)
        {
            // A null parent id is passed through as null without touching the repository.
            if (parentMissionId == null)
                return null;

            var id = parentMissionId.Value;

            // A parent id that names no existing mission is dropped to null rather than stored.
            // For example, a DTO whose parent points to a deleted or unknown id produces a mission
            // with no parent.
            return _missionRepository.Any(m => m.Id == id) ? (Guid?)id : null;
        }

        public async Task<MissionInfoDto> CreateMission(AddEditMissionDto dto, Guid? departmentStationId, AddSingleMissionSynchronizationContract addMissionSynchronizationContract = null)
        {
            // A refused permission makes CreateMission return null rather than throw, so callers
            // must check for null before using the result.
            if(await CheckDepartmentPermissions(dto.MissionType, departmentStationId) == false)
            {
                return null;
            }

            Guid? createdMapId = null;
            DateTime? createdMapDateCreated = null;
            Guid? createdBasemapId = null;
            // Without a synchronization contract, the mission gets a fresh id and the current
            // security context's user as creator. With a contract, both come from the contract so
            // the mission keeps the identity it has elsewhere.
            var missionId = addMissionSynchronizationContract?.MissionDto.Id ?? Guid.NewGuid();
            var missionCreatorId = addMissionSynchronizationContract?.UserCreatorId ?? _securityContextProvider.Get().UserId;

            if (addMissionSynchronizationContract != null)
            {
                missionId = (Guid)addMissionSynchronizationContract.MissionDto.Id;
                missionCreatorId = addMissionSynchronizationContract.UserCreatorId;

                // Map id, map creation date and basemap id are only taken when the contract
                // carries a map; they are later handed to the online map generation so a
                // synchronized mission can reuse them.
                if (addMissionSynchronizationContract.Map != null)
                {
                    createdMapId = addMissionSynchronizationContract.Map.Id;
                    createdMapDateCreated = addMissionSynchronizationContract.Map.DateCreated;
                    createdBasemapId = addMissionSynchronizationContract.BasemapId;
                }
            }

            // The site-wide ResourceMaxMissionTime is the fallback for every per-service max time
            // the DTO leaves empty.
            var resourceMaxMissionTime = await _siteSettingsProvider.GetValueAsync(x => x.ResourceMaxMissionTime);

            // CreatorDepartmentId and MainDepartmentStationId both prefer the DTO's main
            // department and fall back to the departmentStationId argument. YearId is calculated
            // from start date, category and the DTO's suggested global id, with 0 when none is
            // suggested.
            var mission = new Mission
            {
                Id = missionId,
                DispatchNumber = dto.DispatchNumber,
                AlarmKeyword = dto.Keyword,
                AlarmDefinition = dto.Definition,
                AlarmDetail = dto.Detail,
                Description = dto.Description,
                MissionType = dto.MissionType,
                MissionCategory = dto.MissionCategory,
                StartDate = dto.StartDate,
                EndDate = dto.EndDate,
                YearId = await _missionYearCalculator.CalculateMissionYearId(dto.StartDate, dto.MissionCategory, dto.suggestedGlobalId ?? 0),
                CreatorUserId = missionCreatorId,
                MissionState = dto.MissionState,
                CreatorDepartmentId = dto.MainDepartmentStationId != null ? dto.MainDepartmentStationId : departmentStationId,
                MainDepartmentStationId = dto.MainDepartmentStationId != null ? dto.MainDepartmentStationId : departmentStationId,
                MaxTimeArmyInMinutes = GetMaxTimeInMinutes(dto.MaxTimeArmy, resourceMaxMissionTime),
                MaxTimeEMSInMinutes = GetMaxTimeInMinutes(dto.MaxTimeEMS, resourceMaxMissionTime),
                MaxTimeFireInMinutes = GetMaxTimeInMinutes(dto.MaxTimeFire, resourceMaxMissionTime),
                MaxTimePoliceInMinutes = GetMaxTimeInMinutes(dto.MaxTimePolice, resourceMaxMissionTime),
                MaxTimeUsarInMinutes = GetMaxTimeInMinutes(dto.MaxTimeUsar, resourceMaxMissionTime),
                MaxTimeOtherInMinutes = GetMaxTimeInMinutes(dto.MaxTimeOther, resourceMaxMissionTime),
                ExternalId = dto.ExternalId,
                ObjectName = dto.ObjectName,
                ObjectId = dto.ObjectId,
                Street = dto.Street,
                ParentMissionId = GetValidParentMissionId(dto.ParentMissionId),
                ChildMissions = new List<Mission>(),
                PostCode = dto.PostalCode,
                StreetNumber = dto.StreetNumber,
                City = dto.City,
                County = dto.County,
            };

            // DistrictId set here is replaced two lines down by GetDistrictForMission, which also
            // creates the district when the name is unknown.
            District? district = await _districtRepository.GetSingleOrDefaultAsync(q => q.Name == dto.District);
            if (district != null) mission.DistrictId = district?.Id;
            // GlobalYearId starts equal to YearId; AssignMissionGlobalNumber later works on this
            // same entity before it is saved.
            mission.GlobalYearId = mission.YearId;
            mission.DistrictId = await GetDistrictForMission(dto.District);
            mission.AdditionalInformation = dto.AdditionalInformation;
            mission.Country = dto.Country;
            mission.Municipality = dto.Municipality;
            mission.Region = dto.Region;
            mission.ExternalYear = dto.ExternalYear;
            mission.ExternalYearId = dto.ExternalYearId;
            mission.ExternalTimestamp = dto.ExternalTimestamp;
            mission.ReporterContactPerson = dto.ReporterContactPerson;
            mission.IsLocked = dto.IsLocked;
            // The lock date is only stamped when the mission is created already locked; otherwise
            // it stays null.
            mission.LockDate = dto.IsLocked ? DateTime.UtcNow : null;

            mission.SimulationDurationInHours = GetSimulationDuration(dto);
            mission.SimulationStartDate = dto.SimulationStartDate;
            mission.RIC = dto.RIC;
            mission.ConnectIdentifier = dto.ConnectIdentifier;
            mission.ElsMissionType = dto.ElsMissionType;
            mission.AgentType = dto.AgentType;

            // The priority is looked up by name; an unknown name leaves PriorityId null through
            // the null-conditional access instead of failing.
            if (dto.MissionPriorityName.HasValue())
            {
                mission.PriorityId = _missionPriorityService.Get(dto.MissionPriorityName)?.Id;
            }

            // DateCreated is only overwritten when the DTO supplies one; otherwise the entity
            // keeps whatever value it gets by default or on save.
            if (dto.DateCreated != null)
            {
                mission.DateCreated = (DateTime)dto.DateCreated;
            }

            mission.SetMapPosition(new GeoLocation(dto.MapLongitude, dto.MapLatitude, dto.MapAddress));

            // The global number must be assigned before AddNewMission persists the entity and
            // copies GlobalYearId into the returned MissionInfoDto.
            await _missionSynchronizationSubservice.AssignMissionGlobalNumber(mission);

            var missionData = await AddNewMission(mission, addMissionSynchronizationContract);

            // Map generation runs inside the scope returned by
            // BeginSynchronizationSuspendedEventEmittingScope, and that scope is disposed before
            // the synchronization run further down.
            using (_missionSynchronizationSubservice.BeginSynchronizationSuspendedEventEmittingScope())
            {
                // Only missions of category Mission get an online map; templates, ELS missions and
                // other categories skip it. If generation returns null, the map fields of the
                // result stay unset.
                if (mission.MissionCategory == MissionCategoryEnum.Mission)
                {
                    var missionCreatedMapData =
                        await _missionMapSubservice.AutoGenerateOnlineMapWhenNeeded(missionData.Id, createdMapId, createdMapDateCreated, createdBasemapId, false);

                    if (missionCreatedMapData != null)
                    {
                        missionData.CreatedMapId = missionCreatedMapData.MapId;
                        missionData.CreatedMapDateCreated = missionCreatedMapData.DateCreated;
                        missionData.CreatedBasemapId = missionCreatedMapData.BasemapId;
                    }
                }
            }

            // The DTO is updated with the final GlobalYearId so the synchronization run receives
            // the number actually stored, not the one originally suggested.
            dto.suggestedGlobalId = missionData.GlobalYearId;
            await _missionSynchronizationSubservice.TryRunSynchronizationForNewMission(dto, missionData);

            // Checklists are only initialized when the mission has an alarm keyword; an empty or
            // null keyword skips this step.
            if (!string.IsNullOrEmpty(dto.Keyword))
            {
                await _missionCheckListInitializationService.InitializeForMission(missionData.Id, dto.Keyword, departmentStationId);
            }


            return missionData;
        }

        public async Task<MissionInfoDto> AddNewMission(Mission mission, AddMissionSynchronizationContract addMissionSynchronizationContract)
        {
            // A police license marks the mission as having an enforcement organogram. That flag
            // also keeps this mission's areas out of the sources used when later non-enforcement
            // missions copy their areas.
            var license = await _licenseManager.GetLicense();
            var isEnforcement = license.IsForPolice;
            mission.HasEnforcementOrganogram = isEnforcement;

            // The mission is saved and clients are notified before the enforcement information and
            // areas are written, so client events can arrive before the areas exist.
            var id = await _missionRepository.AddAsync(mission);
            await NotifyClientMissionAdded(mission, id);

            // An enforcement information row is written for every mission, whatever the license.
            // The creator's name falls back to an empty string when no user matches.
            var missionEnforcementInformation = new MissionEnforcementInformation
            {
                MissionId = mission.Id,
                PoliceOrganogramDate = mission.StartDate,
                PoliceOrganogramLastEditDate = mission.DateCreated,
                PoliceOrganogramCreatedUserName = await this.GetUserName(mission.CreatorUserId),
                PoliceOrganogramDepartmentId = mission.MainDepartmentStationId,
            };

            var newMissionEnforcementInformation = missionEnforcementInformation;
            await _missionEnforcementInformationsRepository.AddAsync(newMissionEnforcementInformation);

            //setting up an initial organogram
            var dispatchArea = new OrganogramArea { MissionId = id, Type = OrganogramAreaTypeEnum.Dispatch, Name = "Leitstelle" };
            var commandArea = new OrganogramArea { MissionId = id, Type = OrganogramAreaTypeEnum.Command, Name = "Einsatzleitung" };

            // True for every category except Els; it tells the area copy whether areas from ELS
            // missions must be excluded as sources.
            bool isNotElsMission = mission.MissionCategory == MissionCategoryEnum.Els ? false : true;

            // With a police license, both areas keep only the name, type and mission id set above.
            // Otherwise the site setting chooses between fresh default areas and copies of the
            // newest areas from earlier missions of the same main department.
            if (!isEnforcement)
            {
                bool SetDefaultOrganogram = await _siteSettingsProvider.GetValueAsync(v => v.SetDefaultOrganogramSetting);

                if (SetDefaultOrganogram)
                {
                    await CopyDefaultOrganogramArea(id, dispatchArea, mission.MainDepartmentStationId, isNotElsMission);
                    await CopyDefaultOrganogramArea(id, commandArea, mission.MainDepartmentStationId, isNotElsMission);
                }
                else
                {
                    await CopyOrganogramAreaFromLastCreatedOrganogram(id, dispatchArea, mission.MainDepartmentStationId, isNotElsMission);
                    await CopyOrganogramAreaFromLastCreatedOrganogram(id, commandArea, mission.MainDepartmentStationId, isNotElsMission);
                }
            }

            // With a synchronization contract, the area ids and dates are overwritten after any
            // copying, so the stored areas match the remote ones. The contract must then carry
            // both CommandArea and DispatchArea.
            if (addMissionSynchronizationContract != null)
            {
                commandArea.Id = addMissionSynchronizationContract.CommandArea.Id;
                commandArea.DateCreated = addMissionSynchronizationContract.CommandArea.DateCreated;
                commandArea.DateModified = addMissionSynchronizationContract.CommandArea.DateCreated;
                dispatchArea.Id = addMissionSynchronizationContract.DispatchArea.Id;
                dispatchArea.DateCreated = addMissionSynchronizationContract.DispatchArea.DateCreated;
                dispatchArea.DateModified = addMissionSynchronizationContract.DispatchArea.DateCreated;
            }

            // The command area is stored before the dispatch area; both generated ids go into the
            // returned MissionInfoDto.
            var addedCommandAreaId = await _organogramAreaRepository.AddAsync(commandArea);
            var addedDispatchAreaId = await _organogramAreaRepository.AddAsync(dispatchArea);
            var missionExternalId = _missionRepository.GetMissionExternalId(mission.Id);

            var handler = _organogrammHandlerfactory();

            // The structure notification is flagged as the initial create and carries the
            // mission's external id read back from the repository.
            await handler.Handle(new OrganogramStructureChangeNotification(id, missionExternalId) { IsInitialCreate = true }, CancellationToken.None);
            var missionHandler = _missionNotificationHandlerFactory();
            await missionHandler.Handle(new MissionNotification(mission, MissionNotificationChangeType.Created, ""), CancellationToken.None);

            return new MissionInfoDto
            {
                CommandAreaId = addedCommandAreaId,
                DispatchAreaId = addedDispatchAreaId,
                DispatchAreaDateCreated = dispatchArea.DateCreated,
                CommandAreaDateCreated = commandArea.DateCreated,
                Id = id,
                DateCreated = mission.DateCreated,
                GlobalYearId = mission.GlobalYearId,
                SiteId = mission.SiteId,
                CreatorUserId = mission.CreatorUserId,
                MainDepartmentId = mission.MainDepartmentStationId
            };
        }

        public async Task AddIntialSyncMission(Mission mission)
        {
            var license = await _licenseManager.GetLicense();
            var isEnforcement = license.IsForPolice;
            mission.HasEnforcementOrganogram = isEnforcement;
            // An existing YearId is kept; only a missing one is calculated, for the current UTC
            // time, category Mission and no suggested global id.
            mission.YearId = mission?.YearId ?? await _missionYearCalculator.CalculateMissionYearId(DateTime.UtcNow, MissionCategoryEnum.Mission, 0);
            mission.GlobalYearId = mission.YearId;
            mission.ParentMissionId = GetValidParentMissionId(mission.ParentMissionId);

            // The mission is only inserted when its id is not stored yet, but the client
            // notification and the synchronization run below happen in both cases.
            if (!await _missionRepository.AnyAsync(m => m.Id == mission.Id))
            {
                await _missionRepository.AddAsync(mission);
            }

            await NotifyClientMissionAdded(mission, mission.Id);

            await _missionSynchronizationSubservice.TryRunSynchronizationForNewMission(mission.Id, false);
        }

        //copies the organogramm elements from the last created mission to the newly created one
        private async Task CopyOrganogramAreaFromLastCreatedOrganogram(Guid missionId,
            OrganogramArea organogramArea, Guid? mainDepartmentId, bool excludeElsMissionAreas)
        {
            // Candidate sources are areas of the same type from missions without an enforcement
            // organogram and with the same main department.
            var lastOrganogramAreaCenterItemQuery = _organogramAreaRepository.GetMany(x =>
                (int?)x.Type == (int?)organogramArea.Type && x.Mission.HasEnforcementOrganogram == false && x.Mission.MainDepartmentStationId == mainDepartmentId);

            // Callers pass true for every non-ELS mission, so such a mission never copies from an
            // ELS mission's area, while an ELS mission may copy from any category.
            if (excludeElsMissionAreas)
            {
                var elsMissionCategory = MissionCategoryEnum.Els;
                lastOrganogramAreaCenterItemQuery = lastOrganogramAreaCenterItemQuery.Where(x => x.Mission.MissionCategory != elsMissionCategory);
            }

            // The newest candidate by creation date wins; when there is none, the given area is
            // left exactly as it was.
            var lastOrganogramAreaCenterItem = await lastOrganogramAreaCenterItemQuery.OrderByDescending(o => o.DateCreated)
                .FirstOrDefaultAsync();

            if (lastOrganogramAreaCenterItem != null)
            {
                EntityCloningHelper.Clone(CloneTypeEnum.Copy, lastOrganogramAreaCenterItem, organogramArea);
                // The copy leaves the mission id as it was; it is set to the new mission.
                organogramArea.MissionId = missionId;
            }
        }

        /// <summary>
        /// Builds a fresh area with only the name and type of the given area and a creation time,
        /// then clones it over the given one. The department and ELS arguments are not used
        /// here.
        /// </summary>
        private async Task CopyDefaultOrganogramArea(Guid missionId,
            OrganogramArea organogramArea, Guid? mainDepartmentId, bool excludeElsMissionAreas)
        {
            var lastOrganogramAreaCenterItem = new OrganogramArea
            {
                Name = organogramArea.Name,
                Type = organogramArea.Type,
                DateCreated = DateTime.UtcNow
            };

            if (lastOrganogramAreaCenterItem != null)
            {
                EntityCloningHelper.Clone(CloneTypeEnum.Copy, lastOrganogramAreaCenterItem, organogramArea);
                organogramArea.MissionId = missionId;
            }
        }

        public async Task CopyCommandAndDispatchIfNecessary(Guid missionId)
        {
            // The areas are loaded without a delete date filter. The copy runs when none of them
            // is marked as copied from the last mission, including when the mission has no command
            // or dispatch area at all, because All on an empty list is true.
            if ((await _organogramAreaRepository.GetAll().Where(o =>
                    o.MissionId == missionId && (o.Type == OrganogramAreaTypeEnum.Command || o.Type == OrganogramAreaTypeEnum.Dispatch))
                .ToListAsync())
                .All(o => o.IsCopiedFromLastMision == false))
            {
                await CopyCommandAndDispatch(missionId);
            }
        }

        public async Task CopyCommandAndDispatch(Guid missionId)
        {
            var mission = await _missionRepository.GetSingleAsync(o => o.Id == missionId);

            OrganogramArea lastCommandArea;
            OrganogramArea lastDispatchArea;

            var mainDepartment = mission.MainDepartmentStationId;
            // As in AddNewMission, this is true for every category except Els and controls whether
            // ELS missions' areas are skipped as copy sources.
            var excludeElsMissionAreasg = mission.MissionCategory == MissionCategoryEnum.Els ? false : true;

            var license = await _licenseManager.GetLicense();
            var isEnforcement = license.IsForPolice;

            // Nothing is copied when the mission has no main department, because the source query
            // matches areas by main department, or when the license is for police.
            if (mainDepartment != null && !isEnforcement)
            {
                // Only the area that is not soft-deleted is considered. SingleOrDefaultAsync
                // throws if the mission has more than one such command area.
                lastCommandArea = await _organogramAreaRepository.GetMany(o =>
                        o.MissionId == missionId && o.Type == OrganogramAreaTypeEnum.Command && o.DeleteDate == null)
                    .SingleOrDefaultAsync();

                if (lastCommandArea != null)
                {
                    // The copy overwrites the loaded entity in place, keeps its mission id pointed
                    // at this mission, and the update then persists the copied values.
                    await CopyOrganogramAreaFromLastCreatedOrganogram(missionId, lastCommandArea,
                        mission.MainDepartmentStationId, excludeElsMissionAreasg);
                    await _organogramAreaRepository.UpdateAsync(lastCommandArea);
                }

                // The dispatch area is handled the same way as the command area, independently: a
                // missing command area does not stop the dispatch copy.
                lastDispatchArea = await _organogramAreaRepository.GetMany(o =>
                        o.MissionId == missionId && o.Type == OrganogramAreaTypeEnum.Dispatch && o.DeleteDate == null)
                    .SingleOrDefaultAsync();
                if (lastDispatchArea != null)
                {
                    await CopyOrganogramAreaFromLastCreatedOrganogram(missionId, lastDispatchArea,
                        mission.MainDepartmentStationId, excludeElsMissionAreasg);
                    await _organogramAreaRepository.UpdateAsync(lastDispatchArea);
                }
            }
        }

        /// <summary>
        /// Missions in the ReadyToClose state raise no client events. Templates go to the
        /// template notifier; every other mission raises a mission event plus a marker update.
        /// </summary>
        private async Task NotifyClientMissionAdded(Mission mission, Guid id)
        {
            if (mission.MissionState == MissionStateEnum.ReadyToClose)
            {
                return;
            }

            if (mission.MissionCategory == MissionCategoryEnum.MissionTemplate)
            {
                await _missionTemplateChangeNotifier.Notify(new MissionTemplateChangeEvent
                    { ActionType = ActionTypeEnum.Add, TemplateIds = new List<Guid> { id } });
            }
            else
            {
                // The add event carries only the new id; NotifyClient picks the ELS or the
                // standard notifier from the mission's category.
                var missionAddEvent = new MissionChangeEvent
                    { ActionType = ActionTypeEnum.Add, MissionIds = new List<Guid> { id } };
                await NotifyClient(mission, missionAddEvent);
                await _missionMarkerSubservice.SendMarkerUpdatedNotificationAsync(mission);
            }
        }

        private async Task NotifyClient(Mission mission, MissionChangeEvent deleteEvent)
        {
            // ELS missions go to the ELS notifier and every other category goes to the standard
            // mission notifier. Both add and update events take this route.
            if (mission.MissionCategory != MissionCategoryEnum.Els)
            {
                await _missionChangeClientNotifier.Notify(deleteEvent);
            }
            else
            {
                await _elsMissionChangeClientNotifier.Notify(deleteEvent);
            }
        }

        public async Task<Guid?> GetDistrictForMission(string districtName)
        {
            // The district is found or created by name. For example, a name with no stored
            // district inserts a new District and returns its new id, so the next call with that
            // name finds it. An empty or null name yields null.
            if (!string.IsNullOrEmpty(districtName))
            {
                var district = await _districtRepository.GetSingleOrDefaultAsync(s => s.Name == districtName);
                if (district != null) return district.Id;

                var id = await _districtRepository.AddAsync(new District { Name = districtName });
                return id;
            }

            return null;
        }

        public async Task<string> GetDistrictById(Guid? districtId)
        {
            // Guid.Empty returns an empty string without a query. A null id is not caught here and
            // goes to the lookup, and any id with no matching district also yields an empty
            // string.
            if (districtId == Guid.Empty)
            {
                return string.Empty;
            }

            var district = await _districtRepository.GetFirstOrDefaultAsync(s => s.Id == districtId);
            if (district != null)
            {
                return district.Name;
            }

            return string.Empty;
        }

        public async Task<OperationResultContract> EditMission(AddEditMissionDto dto, Guid? departmentStationId = null, bool usedByRestApi = false)
        {
            // Unlike CreateMission, a refused permission is reported as a failed result with a
            // message instead of null.
            if (await CheckDepartmentPermissions(dto.MissionType, departmentStationId) == false)
            {
                return new OperationResultContract(false, "Department does not have the permissions to perform this action!");
            }

            var currentMission = await _missionRepository.GetSingleAsync(a => a.Id == dto.Id);
            currentMission.DispatchNumber = dto.DispatchNumber;
            currentMission.AlarmKeyword = dto.Keyword;
            currentMission.AlarmDefinition = dto.Definition;
            currentMission.AlarmDetail = dto.Detail;
            currentMission.Description = dto.Description;
            currentMission.MissionType = dto.MissionType;
            currentMission.MissionCategory = dto.MissionCategory;
            currentMission.StartDate = dto.StartDate;
            currentMission.EndDate = dto.EndDate;
            currentMission.MissionState = dto.MissionState;
            // As in CreateMission, given values are in hours and empty ones fall back to the
            // site default.
            var resourceMaxMissionTime = await _siteSettingsProvider.GetValueAsync(x => x.ResourceMaxMissionTime);
            currentMission.MaxTimeArmyInMinutes = GetMaxTimeInMinutes(dto.MaxTimeArmy, resourceMaxMissionTime);
            currentMission.MaxTimeEMSInMinutes = GetMaxTimeInMinutes(dto.MaxTimeEMS, resourceMaxMissionTime);
            currentMission.MaxTimeFireInMinutes = GetMaxTimeInMinutes(dto.MaxTimeFire, resourceMaxMissionTime);
            currentMission.MaxTimePoliceInMinutes = GetMaxTimeInMinutes(dto.MaxTimePolice, resourceMaxMissionTime);
            currentMission.MaxTimeUsarInMinutes = GetMaxTimeInMinutes(dto.MaxTimeUsar, resourceMaxMissionTime);
            currentMission.MaxTimeOtherInMinutes = GetMaxTimeInMinutes(dto.MaxTimeOther, resourceMaxMissionTime);
            // This must run before ExternalId is overwritten: change is allowed only when the
            // stored mission had no external id before this edit.
            currentMission.AllowExternalIdChange = currentMission.ExternalId.IsNullOrEmpty();
            currentMission.ExternalId = dto.ExternalId;
            currentMission.ObjectName = dto.ObjectName;
            currentMission.ObjectId = dto.ObjectId;
            currentMission.Street = dto.Street;
            currentMission.PostCode = dto.PostalCode;
            currentMission.StreetNumber = dto.StreetNumber;
            currentMission.City = dto.City;
            currentMission.AdditionalInformation = dto.AdditionalInformation;
            currentMission.Region = dto.Region;
            currentMission.Country = dto.Country;
            currentMission.Municipality = dto.Municipality;
            // The district is resolved like in creation, so an empty district name clears the
            // mission's district and an unknown one is created.
            currentMission.DistrictId = await GetDistrictForMission(dto.District);
            currentMission.SetMapPosition(new GeoLocation(dto.MapLongitude, dto.MapLatitude, dto.MapAddress));
            currentMission.ExternalYear = dto.ExternalYear;
            currentMission.ExternalYearId = dto.ExternalYearId;
            currentMission.ExternalTimestamp = dto.ExternalTimestamp;
            // The DTO's delete date is copied as is, so an edit can set or clear the soft delete.
            currentMission.DeleteDate = dto.DeleteDate;
            currentMission.IsLocked = dto.IsLocked;
            // Unlike creation, an empty priority name clears the stored priority.
            currentMission.PriorityId = dto.MissionPriorityName.HasValue()
                ? _missionPriorityService
                    .Get(dto.MissionPriorityName)?.Id
                : null;

            // Resetting to ELS runs after the category from the DTO was applied and overrides it.
            // It clears the takeover date, removes all shares, removes all users from the mission
            // with the given message key, and makes the current user the creator.
            if (dto.ResetToEls)
            {
                currentMission.MissionCategory = MissionCategoryEnum.Els;
                currentMission.TakeoverDate = null;
                await _missionShareService.RemoveAllSharesForMission(currentMission.Id);
                await _userSessionManager.RemoveAllUsersFromMission(currentMission.Id, "ExitMissionDialog_SharingChanged");
                currentMission.CreatorUserId = _securityContextProvider.Get().UserId;
            }

            // A connect identifier already stored is never replaced; the DTO value is only used
            // while the stored one is blank.
            if (currentMission.ConnectIdentifier.IsNullOrWhiteSpace())
            {
                currentMission.ConnectIdentifier = dto.ConnectIdentifier;
            }

            // A null ELS mission type leaves the stored value alone, Default clears it to null,
            // and any other value is stored.
            if (dto.ElsMissionType != null)
            {
                if (dto.ElsMissionType == ElsMissionTypeEnum.Default)
                {
                    currentMission.ElsMissionType = null;
                }
                else
                {
                    currentMission.ElsMissionType = dto.ElsMissionType;
                }
            }

            // The agent type is only changed when the DTO supplies one; null keeps the stored
            // value.
            if (dto.AgentType.HasValue)
            {
                currentMission.AgentType = dto.AgentType;
            }

            // The lock date marks the first lock: re-saving a locked mission keeps the original
            // date, and unlocking clears it.
            if (dto.IsLocked && currentMission.LockDate == null)
            {
                currentMission.LockDate = DateTime.UtcNow;
            }
            else if (!dto.IsLocked && currentMission.LockDate != null)
            {
                currentMission.LockDate = null;
            }

            currentMission.SimulationDurationInHours = GetSimulationDuration(dto);
            currentMission.SimulationStartDate = dto.SimulationStartDate;
            currentMission.RIC = dto.RIC;

            // The main department is only replaced when a department id is passed; null keeps the
            // stored one.
            if (departmentStationId != null)
            {
                currentMission.MainDepartmentStationId = departmentStationId;
            }

            if (usedByRestApi)
            {
                currentMission.TemporarilyAllowModificationOfUnmodifiableProperties = true;
                currentMission.ReporterContactPerson = dto.ReporterContactPerson;
            }

            // Synchronization runs and the API edit event is published before UpdateAsync, so the
            // event carries the DateModified the mission had before this save.
            await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(currentMission.Id);

            var contract = AddEditMissionDto.ToMissionRestApiContract(dto);

            await _missionSynchronizationSubservice.PublishApiEditMissionEvent(
                contract,
                currentMission.Id,
                currentMission.DateModified,
                currentMission.SiteId
            );

            // The parent id is validated and set after the event is published, just before the
            // entity is saved.
            currentMission.ParentMissionId = GetValidParentMissionId(dto.ParentMissionId);

            await _missionRepository.UpdateAsync(currentMission);

            // Saving a mission in the Finished state also sets the sharing end date.
            if (currentMission.MissionState == MissionStateEnum.Finished)
                await _missionShareService.SetSharingEndDate(currentMission.Id);

            // dto.Id must be non-null here; it was already used to load the mission above.
            var missionChangeEvent = new MissionChangeEvent
                { ActionType = ActionTypeEnum.Update, MissionIds = new List<Guid> { dto.Id.Value } };
            await NotifyClient(currentMission, missionChangeEvent);

            return new OperationResultContract(true, "");
        }

        private static int? GetSimulationDuration(AddEditMissionDto dto)
        {
            // Days are turned into hours and added to the hours, for example 2 days and 5 hours
            // give 53.
            return (dto.SimulationDurationDays * 24) + dto.SimulationDurationHours;
        }

        private static int GetMaxTimeInMinutes(int? maxTime, int resourceMaxMissionTime)
        {
            // A given value goes through ConvertHoursToMinutes; a missing one uses the site's
            // ResourceMaxMissionTime unchanged, with no conversion.
            return maxTime.HasValue
                ? DateTimeHelper.ConvertHoursToMinutes(maxTime.Value)
                : resourceMaxMissionTime;
        }

        private async Task<string> GetUserName(Guid userId)
        {
            // Only the name column is selected; when no user has the id, the result is an empty
            // string instead of null.
            return await _userRepository.GetMany(x => x.Id == userId).Select(x => x.Name).FirstOrDefaultAsync() ??
                   string.Empty;
        }

        public async Task UpdateOpenDate(Guid missionId)
        {
            var mission = await _missionRepository.GetSingleAsync(x => x.Id == missionId);
            // A missing mission is ignored silently instead of raising an error.
            if (mission == null) return;

            mission.LastOpenDate = DateTime.UtcNow;
            await _missionRepository.UpdateAsync(mission);
        }
    }
}
