/*
 * Part of the mission service. It holds the service's injected dependencies and, in the
 * station-cockpit region, builds the queries that select the missions and resources a station
 * cockpit works with. The constructor only copies each dependency into a field, and every part of
 * the partial class can reach those fields. The two filter builders return expression trees rather
 * than compiled delegates, so a LINQ provider such as Entity Framework Core can translate them to
 * SQL when they are applied to a mission query. The resource loader runs its predicate in the
 * database, turns the matching resources into contracts, and then drops deactivated ones in
 * memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Autofac;
using Contracts.Import;
using Contracts.LogisticModule;
using Contracts.Material;
using Framework.DataAccess.DataContext.Repositories;
using Contracts.Missions;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using MissionStateEnum = Common.Enums.EntityEnums.MissionStateEnum;
using DomainModel.Security;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Resources;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Settings;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Templates.Organogram;
using Common.Logging;
using DomainServices.Services.Missions.Querying;
using DomainServices.Services.Templates;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Users;
using Framework.DataAccess.DataContext;
using DomainServices.Interfaces.Messages;
using Interfaces.CommonServices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DomainServices.Interfaces.Simulation;
using DomainServices.Notifications.Grpc;
using DomainServices.Security.Sessions;
using Services.HostedServices;
using Enums.PagedSort;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService,
        IExportableEntityService<MissionFormImportInputContract>,
        IImportableEntityService<MissionFormImportInputContract>,
        IUniqueEntityService,
        IAddableEntityService<MissionFormImportInputContract>,
        IEditableEntityService<MissionFormImportInputContract>
    {
        /// <summary>
        /// Each dependency field is assigned once by the constructor. None of them is declared
        /// readonly, so the compiler does not stop a later assignment in another part of the
        /// partial class.
        /// </summary>
        private IRepository<Personnel> _personnelRepository;
        private IRepository<OrganogramArea> _organogramAreasRepository;
        private IRepository<District> _districtRepository;
        private IRemovePropertyValueService _removePropertyValueService;
        private IResolveNoneExistsDependenciesService _resolveNoneExistsDependenciesService;
        private IRepository<ResourceGroupTemplate> _resourceGroupTemplateRepository;
        private IRepository<LandmarkObject> _landmarkObjectRepository;
        private IRepository<Symbol> _symbolRepository;
        private IRepository<VictimTriageLocation> _victimTriageLocationRepository;
        private IRepository<ResourceType> _resourceTypeRepository;
        private IRepository<RadioChannel> _radioChannelRepository;
        private IRepository<DepartmentStation> _departmentStationRepository;
        private IRepository<User> _userRepository;
        private IRepository<UserResourceRole> _userResourceRoles;
        /// <summary>
        /// Scope factory, kept so work can run in its own dependency-injection scope with its own
        /// scoped services instead of this instance's.
        /// </summary>
        private IServiceScopeFactory _scopeFactory;
        /// <summary>
        /// All registered mission event creators are injected as one sequence, so code that needs
        /// them can enumerate every implementation rather than resolve a single one.
        /// </summary>
        private IEnumerable<ISynchronizationMissionEventCreator> _missionEventsCreators;
        private IRepository<MissionHistory> _missionHistoriesRepository;
        private ILogger _logger;
        private ISynchronizationSettingsService _synchronizationSettingsService;
        private ISecurityContextProvider _securityContextProvider;
        private IMissionChangeClientNotifier _missionChangeClientNotifier;
        private IUserSessionManager _userSessionManager;
        private IOrganogramSynchronizationSubservice _organogramSynchronizationSubservice;
        private IRepository<Mission> _missionRepository;
        private IRepository<AlarmKeyword> _alarmKeywordRepository;
        private IRepository<Role> _roleRepository;
        private IRepository<AlarmDetail> _alarmDetailRepository;
        private IMissionYearCalculationSubservice _missionYearCalculator;
        /// <summary>
        /// Locking subservice for missions; it is stored here like the other dependencies and is
        /// not called in this part of the class.
        /// </summary>
        private IMissionLockingSubservice _missionLockingSubservice;
        private ISiteSettingsProvider _siteSettingsProvider;
        private IRepository<MissionPriority> _missionPriorityRepository;
        private IRepository<UserRole> _userRoleRepository;
        /// <summary>
        /// Gives access to the data context directly, alongside the entity-specific repositories.
        /// </summary>
        private IDataContextProvider<DataEntitiesContext> _dataContextProvider;
        private IMissionMapSubservice _missionMapSubservice;
        private IMissionSynchronizationSubservice _missionSynchronizationSubservice;
        private IElsMissionChangeClientNotifier _elsMissionChangeClientNotifier;
        private IElsMissionCleanerSubservice _elsMissionCleanerSubservice;
        private IUserSettingsProvider _userSettingsProvider;
        private IResourceFMSSubservice _resourceFmsSubservice;
        private IRepository<MissionShareConfiguration> _missionShareConfigurationRepository;
        private IMissionMarkerSubservice _missionMarkerSubservice;
        private IMissionSubservice _missionSubservice;
        private ILicenseManager _licenseManager;
        private IRepository<RoleDepartmentStation> _roleDepartmentStationRepository;
        private IOrganogramTemplateMissionSubservice _organogramTemplateMissionSubservice;
        private ISynchronizationMissionManagementService _synchronizationMissionManagementService;
        private IMessageService _messageService;
        private IStorybookService _storybookService;
        private IUserService _userService;
        private ISimulationChangeClientNotifier _simulationChangeClientNotifier;
        private ISimulationWeatherService _simulationWeatherService;
        private IMissionQueryingService _missionQueryingService;
        private IGetMissionQueryContractCreator _getMissionQueryContractCreator;
        private IUserSettingsService _userSettingsService;
        private IRepository<SpecialEquipment> _specialEquipmentRepository;
        /// <summary>
        /// A delegate rather than a handler instance, so a mission notification handler is only
        /// obtained when the delegate is invoked, not when this service is constructed.
        /// </summary>
        private Func<INotificationHandler<MissionNotification>> _missionNotificationHandlerFactory;
        /// <summary>
        /// Archive job dependency; it is kept as a field and not invoked in the station-cockpit
        /// code.
        /// </summary>
        private IMissionArchiveJob _missionArchiveJob;
        private IRepository<Resource> _resourceRepository;

        /// <summary>
        /// The constructor only stores each argument in its matching field. Nothing is validated,
        /// called or queried here, so building the service does no database or network work, and a
        /// null argument is stored as null.
        /// </summary>
        public MissionService(
            IRepository<Personnel> personnelRepository,
            IRepository<OrganogramArea> organogramAreasRepository,
            IRepository<District> districtRepository,
            IRemovePropertyValueService removePropertyValueService,
            IResolveNoneExistsDependenciesService resolveNoneExistsDependenciesService,
            IRepository<ResourceGroupTemplate> resourceGroupTemplateRepository,
            IRepository<LandmarkObject> landmarkObjectRepository,
            IRepository<Symbol> symbolRepository,
            IRepository<VictimTriageLocation> victimTriageLocationRepository,
            IRepository<ResourceType> resourceTypeRepository,
            IRepository<RadioChannel> radioChannelRepository,
            IRepository<DepartmentStation> departmentStationRepository,
            IRepository<User> userRepository,
            IRepository<UserResourceRole> userResourceRoles,
            IServiceScopeFactory scopeFactory,
            IEnumerable<ISynchronizationMissionEventCreator> missionEventsCreators,
            IRepository<MissionHistory> missionHistoriesRepository,
            ILogger logger,
            ISynchronizationSettingsService synchronizationSettingsService,
            ISecurityContextProvider securityContextProvider,
            IMissionChangeClientNotifier missionChangeClientNotifier,
            IUserSessionManager userSessionManager,
            IOrganogramSynchronizationSubservice organogramSynchronizationSubservice,
            IRepository<Mission> missionRepository,
            IRepository<AlarmKeyword> alarmKeywordRepository,
            IRepository<Role> roleRepository,
            IRepository<AlarmDetail> alarmDetailRepository,
            IMissionYearCalculationSubservice missionYearCalculator,
            IMissionLockingSubservice missionLockingSubservice,
            ISiteSettingsProvider siteSettingsProvider,
            IRepository<MissionPriority> missionPriorityRepository,
            IRepository<UserRole> userRoleRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMissionMapSubservice missionMapSubservice,
            IMissionSynchronizationSubservice missionSynchronizationSubservice,
            IElsMissionChangeClientNotifier elsMissionChangeClientNotifier,
            IElsMissionCleanerSubservice elsMissionCleanerSubservice,
            IUserSettingsProvider userSettingsProvider,
            IResourceFMSSubservice resourceFmsSubservice,
            IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
            IMissionMarkerSubservice missionMarkerSubservice,
            IMissionSubservice missionSubservice,
            ILicenseManager licenseManager,
            IRepository<RoleDepartmentStation> roleDepartmentStationRepository,
            IOrganogramTemplateMissionSubservice organogramTemplateMissionSubservice,
            ISynchronizationMissionManagementService synchronizationMissionManagementService,
            IMessageService messageService,
            IStorybookService storybookService,
            IUserService userService,
            ISimulationChangeClientNotifier simulationChangeClientNotifier,
            ISimulationWeatherService simulationWeatherService,
            IMissionQueryingService missionQueryingService,
            IGetMissionQueryContractCreator getMissionQueryContractCreator,
            IUserSettingsService userSettingsService,
            IRepository<SpecialEquipment> SpecialEquipmentRepository,
            Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory,
            IMissionArchiveJob missionArchiveJob,
            IRepository<Resource> resourceRepository)
        {
            _personnelRepository = personnelRepository;
            _organogramAreasRepository = organogramAreasRepository;
            _districtRepository = districtRepository;
            _removePropertyValueService = removePropertyValueService;
            _resolveNoneExistsDependenciesService = resolveNoneExistsDependenciesService;
            _resourceGroupTemplateRepository = resourceGroupTemplateRepository;
            _landmarkObjectRepository = landmarkObjectRepository;
            _symbolRepository = symbolRepository;
            _victimTriageLocationRepository = victimTriageLocationRepository;
            _resourceTypeRepository = resourceTypeRepository;
            _radioChannelRepository = radioChannelRepository;
            _departmentStationRepository = departmentStationRepository;
            _userRepository = userRepository;
            _userResourceRoles = userResourceRoles;
            _scopeFactory = scopeFactory;
            _missionEventsCreators = missionEventsCreators;
            _missionHistoriesRepository = missionHistoriesRepository;
            _logger = logger;
            _synchronizationSettingsService = synchronizationSettingsService;
            _securityContextProvider = securityContextProvider;
            _missionChangeClientNotifier = missionChangeClientNotifier;
            _userSessionManager = userSessionManager;
            _organogramSynchronizationSubservice = organogramSynchronizationSubservice;
            _missionRepository = missionRepository;
            _alarmKeywordRepository = alarmKeywordRepository;
            _roleRepository = roleRepository;
            _alarmDetailRepository = alarmDetailRepository;
            _missionYearCalculator = missionYearCalculator;
            _missionLockingSubservice = missionLockingSubservice;
            _siteSettingsProvider = siteSettingsProvider;
            _missionPriorityRepository = missionPriorityRepository;
            _userRoleRepository = userRoleRepository;
            _dataContextProvider = dataContextProvider;
            _missionMapSubservice = missionMapSubservice;
            _missionSynchronizationSubservice = missionSynchronizationSubservice;
            _elsMissionChangeClientNotifier = elsMissionChangeClientNotifier;
            _elsMissionCleanerSubservice = elsMissionCleanerSubservice;
            _userSettingsProvider = userSettingsProvider;
            _resourceFmsSubservice = resourceFmsSubservice;
            _missionShareConfigurationRepository = missionShareConfigurationRepository;
            _missionMarkerSubservice = missionMarkerSubservice;
            _missionSubservice = missionSubservice;
            _licenseManager = licenseManager;
            _roleDepartmentStationRepository = roleDepartmentStationRepository;
            _organogramTemplateMissionSubservice = organogramTemplateMissionSubservice;
            _synchronizationMissionManagementService = synchronizationMissionManagementService;
            _messageService = messageService;
            _storybookService = storybookService;
            _userService = userService;
            _simulationChangeClientNotifier = simulationChangeClientNotifier;
            _simulationWeatherService = simulationWeatherService;
            _missionQueryingService = missionQueryingService;
            _getMissionQueryContractCreator = getMissionQueryContractCreator;
            _userSettingsService = userSettingsService;
            // The parameter name starts with a capital letter, unlike the others, but it is
            // assigned like any other dependency.
            _specialEquipmentRepository = SpecialEquipmentRepository;
            _missionNotificationHandlerFactory = missionNotificationHandlerFactory;
            _missionArchiveJob = missionArchiveJob;
            _resourceRepository = resourceRepository;
        }

        #region Station-cockpit

        /// <summary>
        /// Cockpit missions are active and not deleted, and meet at least one of three conditions:
        /// taken over by the rescue service and not in any closed state, having a takeover date, or
        /// being in the Mission (fire and emergency) category. Missions matching the last two conditions appear
        /// even when closed.
        /// </summary>
        private static Expression<Func<Mission, bool>> GetStationCockpitMissionFilter()
        {
            // && binds tighter than ||, and the parentheses group the three alternatives, so the
            // DeleteDate and IsActive checks apply to all of them. Example: a Finished mission
            // with IsElsTakenover true, no TakeoverDate, and a category other than Mission fails
            // every alternative and is excluded. The same mission with a TakeoverDate set passes
            // the second alternative and is included. The explicit comparison with true means a
            // null IsActive, where the column allows one, does not match.
            return m =>
                m.DeleteDate == null && m.IsActive == true && ((m.MissionState != MissionStateEnum.Finished &&
                                                               m.IsElsTakenover == true) ||
                                                              m.TakeoverDate != null || m.MissionCategory == global::Common.Enums.EntityEnums.MissionCategoryEnum.Mission);
        }

        /// <summary>
        /// Builds a second predicate that is meant to be combined with the mission filter. It
        /// narrows missions to one department only when department usage is turned on.
        /// </summary>
        private static Expression<Func<Mission, bool>> GetStationCockpitDepartmentFilter(bool isDepartmentsUsageEnabled,
            Guid? departmentStationId)
        {
            // The flag is checked here when the expression is built, not inside the expression, so
            // the database only ever sees the one predicate that was chosen.
            if (isDepartmentsUsageEnabled)
            {
                // The departmentStationId argument is captured by the lambda. Its value is read
                // when the query runs, not when this method returns.
                return m => m.MainDepartmentStationId == departmentStationId;
            }

            // A constant true predicate lets callers combine the filter the same way in both
            // modes. With department usage off, it keeps every mission.
            return m => true;
        }

        /// <summary>
        /// Lists active, undeleted resources that are not already in the given missions, limited to
        /// one department when department usage is on. Each result is built from a resource loaded
        /// together with its mission links.
        /// </summary>
        private async Task<List<StationCockpitResourceContract>> GetPredefinedDepartmentResources(Guid? departmentStationId, bool isDepartmentsUsageEnabled, List<Guid> resourcesInMission)
        {
            // When isDepartmentsUsageEnabled is false, the department clause is always true, so
            // resources from all departments qualify. Example: with usage on and
            // departmentStationId D, a resource in department E is rejected, while with usage off
            // it is kept. The DeleteDate check appears twice; the second copy does not change the
            // result.
            Expression<Func<Resource, bool>> predicate = r =>
                r.DeleteDate == null && r.IsActive && r.DeleteDate == null &&
                (r.DepartmentId == departmentStationId || !isDepartmentsUsageEnabled) &&
                !resourcesInMission.Contains(r.Id);

            // The Where clause runs in the database. Include then loads each resource's mission
            // resources and their missions, so the entity handed to the contract constructor has
            // those navigations filled. ToListAsync runs the query once and awaits it.
            var allRes = await _resourceRepository.GetAll()
                .Where(predicate)
                .Include(x => x.MissionResources).ThenInclude(x => x.Mission)
                .Select(x => new StationCockpitResourceContract(x))
                .ToListAsync();

            // This filter runs in memory on the already loaded contracts, after the database
            // query. Deactivated resources are fetched and then discarded here. Example: if the
            // query returns five contracts and two report IsDeactivated, three are returned.
            return allRes
                .Where(x => !x.IsDeactivated)
                .ToList();
        }

        #endregion
    }
}
