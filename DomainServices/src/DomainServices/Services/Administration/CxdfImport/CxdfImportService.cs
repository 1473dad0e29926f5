/*
 * Imports a list of exported configuration sections into the database in two phases. In the first
 * phase, one shared data context scope and one transaction are open. The sections are reordered,
 * and each non-empty detail except missions goes through ProcessExportDetail. A fixed chain of
 * Connect steps then links the imported items to records loaded once from the repositories, and
 * the database transaction commits before the synchronization event transaction. In the second
 * phase, which runs only when a Mission detail was seen, the service sends a status notification,
 * processes that detail and cleans the missions in missionsToClean. Collected contracts and
 * progress live in instance fields, so overlapping calls on one instance would share them.
 */
using MiviZo.SymbolBuilder.Services;
using DomainModel.Entitites;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Messages;
using Interfaces.Administration.Reports;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Administration.MessageTypes;
using DomainServices.Interfaces.Administration.PredefinedMessages;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Administration.ArcgisAccount;
using DomainServices.Interfaces.Administration.DefaultMapSettings;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using DomainServices.Interfaces.Administration.VictimDiagnoseHints;
using DomainServices.Interfaces.Administration.VictimObservationHints;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Administration.AlarmDetails;
using DomainServices.Interfaces.Administration.RadioChannels;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Administration.Licenses;

namespace DomainServices.Services.Administration.CxdfImport
{
    internal partial class CxdfImportService : ICxdfImportService
    {
        /// <summary>
        /// Stored for use by other parts of this class; Import does not call it directly.
        /// </summary>
        private readonly IMissionService missionService;

        private readonly ICxdfImportFileLoaderService cxdfImportFileLoaderService;
        /// <summary>
        /// Opens both the shared data context scope and the transaction scope around the first
        /// phase of Import; mission processing runs after both have been disposed.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly ISymbolService symbolService;
        private readonly IDepartmentStationService departmentStationService;
        /// <summary>
        /// Begins the event transaction that Import keeps in scope for the whole call and commits
        /// only after the database transaction has committed.
        /// </summary>
        private readonly ISynchronizationMasterService synchronizationMasterService;
        /// <summary>
        /// Read in full once per import, after every non-mission detail has been processed, and
        /// shared by four of the Connect steps.
        /// </summary>
        private readonly IRepository<DepartmentStation> departmentStationRepository;
        private readonly IRepository<Role> roleRepository;
        private readonly IRoleService roleService;

        private readonly IUserService userService;
        private readonly IMessageReceiverGroupService messageReceiverGroupService;
        private readonly IResourceTypeService resourceTypeService;
        /// <summary>
        /// Loaded in full once per import and passed to ConnectSectionAbbreviation.
        /// </summary>
        private readonly IRepository<Symbol> symbolRepository;
        private readonly IResourceService resourceService;
        private readonly IResourceGroupTemplateService resourceGroupTemplateService;
        /// <summary>
        /// Loaded in full once per import and passed to ConnectSectionAbbreviation with the symbols
        /// and department entities.
        /// </summary>
        private readonly IRepository<RadioChannel> radioChannelRepository;
        private readonly IRepository<ResourceType> resourceTypeRepository;
        private readonly IMapPredefinedLayerService mapPredefinedLayerService;
        private readonly IArcgisAccountService arcgisAccountService;
        private readonly IDefaultMapSettingsService mapSettingsService;
        private readonly IMessageTypeService messageTypeService;
        private readonly IMessageSubTypeService messageSubTypeService;
        private readonly ILandmarkObjectTypeService landmarkObjectTypeService;
        private readonly IRepository<MessageType> messageTypeRepository;
        private readonly IPredefinedMessageService predefinedMessageService;
        private readonly IAlarmKeywordService alarmKeywordService;
        private readonly IRepository<MissionPriority> missionPriorityRepository;
        private readonly IRepository<Resource> resourceRepository;
        private readonly IAlarmDetailService alarmDetailService;
        /// <summary>
        /// Supplies the landmark object type list that Import caches in landmarkObjectTypes before
        /// any transaction opens.
        /// </summary>
        private readonly ILandmarkObjectDataService landmarkObjectDataService;
        private readonly IMapPredefinedLayerGroupService mapPredefinedLayerGroupService;
        private readonly IVictimTriageLocationService victimTriageLocationService;
        private readonly IVictimDiagnoseHintService victimDiagnoseHintService;
        private readonly IVictimObservationHintService victimObservationHintService;
        private readonly IRadioChannelService radioChannelService;
        private readonly IMissionPriorityService missionPriorityService;
        private readonly IMessageAbbreviationService messageAbbreviationService;
        private readonly IPredefinedOrganogramService predefinedOrganogramService;
        private readonly IResourceDeviceReadingSubservice resourceDeviceReadingSubservice;
        private readonly IImportClientNotifier importClientNotifier;
        private readonly ILogger logger;
        private readonly ILocalizationProvider localizationProvider;
        private readonly IReportsService reportsService;
        private readonly IImportCxdfContainer importCxdfContainer;
        private readonly ICommunicationDeviceService communicationDeviceService;
        private readonly IDistrictService districtService;
        private readonly ISpecialEquipmentService specialEquipmentService;
        private readonly IRepository<District> districtRepository;
        private readonly IRepository<User> userRepository;
        private readonly IRepository<SynchronizationClient> synchronizationClientRepository;
        private readonly IRepository<SpecialEquipment> specialEquipmentRepository;
        private readonly IActiveDirectorySettingsService activeDirectorySettingsService;
        private readonly IActiveDirectoryUserTypesService activeDirectoryUserTypesService;
        /// <summary>
        /// CleanMissions opens a scope from this provider, with a null argument, around the mission
        /// deletion.
        /// </summary>
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        /// <summary>
        /// Deletes data for the missions collected in missionsToClean, at the very end of the
        /// mission phase.
        /// </summary>
        private readonly IElsMissionCleanerSubservice elsMissionCleanerSubservice;
        private readonly ISymbolBuilderService symbolBuilderService;
        private readonly IRepository<MessageReceiverGroup> receiverGroupRepository;
        private readonly IRepository<MessageSubType> messageSubTypeRepository;
        private readonly IRepository<AlarmKeyword> alarmKeywordRepository;
        private readonly IObjectCategoryService objectCategoryService;
        /// <summary>
        /// Queried once per import for categories whose DeleteDate is null, so soft-deleted
        /// categories are not offered to ConnectCategoryAndTypeWithParent.
        /// </summary>
        private readonly IRepository<LandmarkObjectCategory> objectCategoryRepository;
        private readonly IRepository<Email> emailRepository;
        private readonly IRepository<SynchronizationConfiguration> synchronizationConfigurationRepository;
        private readonly ILicenseActivationSavingService licenseActivationSavingService;

        /// <summary>
        /// Set from the Import argument at the start of every call; null is allowed and is stored
        /// as-is.
        /// </summary>
        private Guid? userId;

        /// <summary>
        /// Import passes sections to ClearCounters first on each call. Because these counters are
        /// instance state, their values carry across calls unless that step changes them.
        /// </summary>
        private int Added { get; set; } = 0;
        private int Updated { get; set; } = 0;
        private int Skipped { get; set; } = 0;
        private int InputCount { get; set; } = 0;
        /// <summary>
        /// A set, so adding the same extra text twice keeps a single entry.
        /// </summary>
        private HashSet<string> resultExtras = new HashSet<string>();
        /// <summary>
        /// Handed to FinishImport and then to PrepareImportResultContract, so both see the same
        /// list instance built up during the call.
        /// </summary>
        private List<TranslatedClientMessage> translatedClientMessages = new List<TranslatedClientMessage>();
        /// <summary>
        /// Starts as an empty contract so the field is never null. Import replaces it with the
        /// predefined station symbol before any section is processed and passes it to
        /// ConnectStations.
        /// </summary>
        private SymbolContract stationSymbol = new SymbolContract();
        private SymbolContract hospitalSymbol = new SymbolContract();
        /// <summary>
        /// Replaced at the start of each Import with the types from landmarkObjectDataService, then
        /// passed to ConnectStations.
        /// </summary>
        private List<LandmarkObjectTypeContract> landmarkObjectTypes = new List<LandmarkObjectTypeContract>();
        /// <summary>
        /// Import passes this list and the department entities to ConnectRole after every
        /// non-mission detail has been processed.
        /// </summary>
        private List<RoleImportContract> rolesContract = new List<RoleImportContract>();
        /// <summary>
        /// Passed to ConnectUser with the same department entity list used by ConnectRole.
        /// </summary>
        private List<UserImportContract> usersContract = new List<UserImportContract>();
        /// <summary>
        /// Keyed by Guid, with a Guid value; a key can appear only once, so a second Add with the
        /// same key would throw.
        /// </summary>
        private Dictionary<Guid, Guid> IdsToReplace = new Dictionary<Guid, Guid>();
        /// <summary>
        /// Passed to CleanMissions only after the mission detail has been processed, so anything
        /// the mission step adds is included in the cleanup.
        /// </summary>
        private List<Guid> missionsToClean = new List<Guid>();
        /// <summary>
        /// Pairs each receiver group form input with its list of role members. The whole list is
        /// given to ConnectReceiverGroup together with the department entities.
        /// </summary>
        private List<Tuple<MessageReceiverGroupsFormInputContract, List<MessageReceiverGroupRoleMemberContract>>> receiverGroupToRoleMembers = new List<Tuple<MessageReceiverGroupsFormInputContract, List<MessageReceiverGroupRoleMemberContract>>>();
        private List<ResourceTypeImportContract> resourceTypesContract = new List<ResourceTypeImportContract>();
        private List<ResourceImportContract> resourcesContract = new List<ResourceImportContract>();
        private List<string> notFoundUser = new List<string>();
        private List<string> notFoundRole = new List<string>();
        private List<string> notFoundDepartment = new List<string>();
        private List<string> notFoundRadioChannel = new List<string>();
        /// <summary>
        /// Passed to ConnectStations together with resourcesContract, the station symbol and the
        /// landmark object types.
        /// </summary>
        private List<AddEditResourceGroupFormInputContract> resourcesGroupContract = new List<AddEditResourceGroupFormInputContract>();
        /// <summary>
        /// Pairs each message type form input with its receiver inputs. The pairs are linked by
        /// ConnectMessageType after the detail loop.
        /// </summary>
        private List<Tuple<MessageTypeInputFormContract, List<MessageTypeReceiverInputContract>>> messageTypesContract = new List<Tuple<MessageTypeInputFormContract, List<MessageTypeReceiverInputContract>>>();
        private List<MessageSubTypeImportContract> messageSubTypesContract = new List<MessageSubTypeImportContract>();
        private List<FormPredefinedMessageInputContract> predefinedMessagesContract = new List<FormPredefinedMessageInputContract>();
        /// <summary>
        /// Handed to LoadAlarmKeywordsAsync after ConnectPredefinedMessage has run.
        /// </summary>
        private List<FormAlarmKeywordInputContract> alarmKeywordsContract = new List<FormAlarmKeywordInputContract>();
        private List<PredefinedOrganogramImportContract> predefinedOrganogramsContract = new List<PredefinedOrganogramImportContract>();
        /// <summary>
        /// Pairs a department or station import contract with a string. ConnectDepartmentWithParent
        /// consumes the pairs together with all department entities loaded after the detail loop.
        /// </summary>
        private List<Tuple<DepartmentStationImportContract, string>> parentDepartment = new List<Tuple<DepartmentStationImportContract, string>>();
        private List<Tuple<global::Contracts.Administration.ObjectManagement.LandmarkObjectTypImportContract, string>> parentObjectForTypeContract = new List<Tuple<global::Contracts.Administration.ObjectManagement.LandmarkObjectTypImportContract, string>>();
        /// <summary>
        /// Pairs an object category import contract with a string. The pairs are processed by
        /// ConnectCategoryAndTypeWithParent against the non-deleted category entities.
        /// </summary>
        private List<Tuple<global::Contracts.Administration.ObjectManagement.ObjectCategoryImportContract, string>> parentObjectCategory = new List<Tuple<global::Contracts.Administration.ObjectManagement.ObjectCategoryImportContract, string>>();

        /// <summary>
        /// Lists of strings, each named for one kind of referenced record; duplicates are possible
        /// because List does not collapse equal entries.
        /// </summary>
        private List<string> notFoundReceiverGroup = new List<string>();
        private List<string> notFoundResourceType = new List<string>();
        private List<string> notFoundMessageType = new List<string>();
        private List<string> notFoundMessageSubType = new List<string>();
        private List<string> notFoundAlarmKeyword = new List<string>();
        private List<string> notFoundSymbol = new List<string>();

        /// <summary>
        /// Receives every collaborator as a constructor parameter and only stores them. No service
        /// or repository is called here, so constructing the service does no database work.
        /// </summary>
        public CxdfImportService(ISymbolBuilderService symbolBuilderService,
            IRepository<Email> emailRepository,
            IRepository<SynchronizationConfiguration> synchronizationConfigurationRepository,
            ILicenseActivationSavingService licenseActivationSavingService,
            IRepository<MessageReceiverGroup> receiverGroupRepository,
            IRepository<LandmarkObjectCategory> objectCategoryRepository,
            IRepository<MessageSubType> messageSubTypeRepository,
            IRepository<AlarmKeyword> alarmKeywordRepository,
            IElsMissionCleanerSubservice elsMissionCleanerSubservice,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
            IMissionService missionService,
            IRepository<SynchronizationClient> synchronizationClientRepository,
            IReportsService reportsService,
            ICxdfImportFileLoaderService cxdfImportFileLoaderService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISymbolService symbolService,
            ISynchronizationMasterService synchronizationMasterService,
            IDepartmentStationService departmentStationService,
            IRepository<DepartmentStation> departmentStationRepository,
            IRoleService roleService,
            IUserService userService,
            IRepository<Role> roleRepository,
            IMessageReceiverGroupService messageReceiverGroupService,
            IResourceTypeService resourceTypeService,
            IRepository<Symbol> symbolRepository,
            IResourceGroupTemplateService resourceGroupTemplateService,
            IResourceService resourceService,
            IRepository<RadioChannel> radioChannelRepository,
            IRepository<User> userRepository,
            IRepository<ResourceType> resourceTypeRepository,
            IMapPredefinedLayerService mapPredefinedLayerService,
            IArcgisAccountService arcgisAccountService,
            IDefaultMapSettingsService mapSettingsService,
            IMessageTypeService messageTypeService,
            IMessageSubTypeService messageSubTypeService,
            ILandmarkObjectTypeService landmarkObjectTypeService,
            IRepository<MessageType> messageTypeRepository,
            IPredefinedMessageService predefinedMessageService,
            IAlarmKeywordService alarmKeywordService,
            IRepository<MissionPriority> missionPriorityRepository,
            IRepository<Resource> resourceRepository,
            IAlarmDetailService alarmDetailService,
            ILandmarkObjectDataService landmarkObjectDataService,
            IMapPredefinedLayerGroupService mapPredefinedLayerGroupService,
            IVictimTriageLocationService victimTriageLocationService,
            IVictimDiagnoseHintService victimDiagnoseHintService,
            IVictimObservationHintService victimObservationHintService,
            IRadioChannelService radioChannelService,
            IMissionPriorityService missionPriorityService,
            IMessageAbbreviationService messageAbbreviationService,
            IPredefinedOrganogramService predefinedOrganogramService,
            IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
            IImportClientNotifier importClientNotifier,
            ILogger logger,
            ILocalizationProvider localizationProvider,
            IImportCxdfContainer importCxdfContainer,
            ICommunicationDeviceService communicationDeviceService,
            IDistrictService districtService,
            ISpecialEquipmentService specialEquipmentService,
            IRepository<District> districtRepository,
            IRepository<SpecialEquipment> specialEquipmentRepository,
            IActiveDirectorySettingsService activeDirectorySettingsService,
            IObjectCategoryService objectCategoryService,
            IActiveDirectoryUserTypesService activeDirectoryUserTypesService
            )

        {
            this.licenseActivationSavingService = licenseActivationSavingService;
            this.emailRepository = emailRepository;
            this.synchronizationConfigurationRepository = synchronizationConfigurationRepository;
            this.symbolBuilderService = symbolBuilderService;
            this.receiverGroupRepository = receiverGroupRepository;
            this.messageSubTypeRepository = messageSubTypeRepository;
            this.alarmKeywordRepository = alarmKeywordRepository;
            this.userRepository = userRepository;
            this.elsMissionCleanerSubservice = elsMissionCleanerSubservice;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.missionService = missionService;
            this.reportsService = reportsService;
            this.cxdfImportFileLoaderService = cxdfImportFileLoaderService;
            this.dataContextProvider = dataContextProvider;
            this.symbolService = symbolService;
            this.synchronizationClientRepository = synchronizationClientRepository;
            this.synchronizationMasterService = synchronizationMasterService;
            this.departmentStationService = departmentStationService;
            this.departmentStationRepository = departmentStationRepository;
            this.roleService = roleService;
            this.landmarkObjectTypeService = landmarkObjectTypeService;
            this.userService = userService;
            this.roleRepository = roleRepository;
            this.messageReceiverGroupService = messageReceiverGroupService;
            this.resourceTypeService = resourceTypeService;
            this.symbolRepository = symbolRepository;
            this.resourceGroupTemplateService = resourceGroupTemplateService;
            this.resourceService = resourceService;
            this.objectCategoryRepository = objectCategoryRepository;
            this.radioChannelRepository = radioChannelRepository;
            this.resourceTypeRepository = resourceTypeRepository;
            this.mapPredefinedLayerService = mapPredefinedLayerService;
            this.arcgisAccountService = arcgisAccountService;
            this.mapSettingsService = mapSettingsService;
            this.messageTypeService = messageTypeService;
            this.messageSubTypeService = messageSubTypeService;
            this.messageTypeRepository = messageTypeRepository;
            this.objectCategoryService = objectCategoryService;
            this.predefinedMessageService = predefinedMessageService;
            this.alarmKeywordService = alarmKeywordService;
            this.missionPriorityRepository = missionPriorityRepository;
            this.resourceRepository = resourceRepository;
            this.alarmDetailService = alarmDetailService;
            this.landmarkObjectDataService = landmarkObjectDataService;
            this.mapPredefinedLayerGroupService = mapPredefinedLayerGroupService;
            this.victimTriageLocationService = victimTriageLocationService;
            this.victimDiagnoseHintService = victimDiagnoseHintService;
            this.victimObservationHintService = victimObservationHintService;
            this.radioChannelService = radioChannelService;
            this.missionPriorityService = missionPriorityService;
            this.messageAbbreviationService = messageAbbreviationService;
            this.predefinedOrganogramService = predefinedOrganogramService;
            this.resourceDeviceReadingSubservice = resourceDeviceReadingSubservice;
            this.importClientNotifier = importClientNotifier;
            this.localizationProvider = localizationProvider;
            this.logger = logger;
            this.importCxdfContainer = importCxdfContainer;
            this.communicationDeviceService = communicationDeviceService;
            this.districtService = districtService;
            this.specialEquipmentService = specialEquipmentService;
            this.districtRepository = districtRepository;
            this.specialEquipmentRepository = specialEquipmentRepository;
            this.activeDirectorySettingsService = activeDirectorySettingsService;
            this.activeDirectoryUserTypesService = activeDirectoryUserTypesService;
            this.objectCategoryService = objectCategoryService;
        }

        /// <summary>
        /// Runs a whole import for the given sections. ifExist is forwarded to every
        /// ProcessExportDetail call, and userId is kept in a field and also passed to FinishImport.
        /// If any step before the commits throws, neither commit line is reached and the exception
        /// leaves the method before FinishImport is called.
        /// </summary>
        public async Task<ImportCxdfFileResultContract> Import(List<CxdfExportSection> exportedSections, ReactionIfErrorEnum ifExist, Guid? userId)
        {

            this.userId = userId;
            // Runs before the predefined symbols and types are fetched, so nothing in this call
            // reads the per-import fields before they are set up here.
            await ClearCounters(exportedSections);

            // Both predefined symbols are fetched before the data context scope opens, so these
            // reads are not part of the import transaction.
            stationSymbol = await symbolService.GetPredefinedSymbol(PredefinedSymbolEnum.StationSymbol);
            hospitalSymbol = await symbolService.GetPredefinedSymbol(PredefinedSymbolEnum.HospitalSymbol);
            landmarkObjectTypes = await landmarkObjectDataService.GetLandmarkObjectTypes();
            // Declared with using var, so the event transaction stays in scope until Import
            // returns. It is committed inside the first phase, while mission processing and
            // FinishImport run after that commit.
            using var synchronizationTransaction = synchronizationMasterService.BeginEventTransaction();

            // Remembers the mission detail so it can be processed after the main transaction has
            // committed instead of inside it.
            CxdfExportDetail? missionDetailSection;

            {
                missionDetailSection = null;
                // The shared data context scope wraps the transaction scope. Every
                // ProcessExportDetail and Connect call below therefore runs in one unit of work
                // that commits or fails together.
                using (dataContextProvider.CreateSharedDataContextScope())
                using (var transaction = dataContextProvider.CreateTransactionScope())
                {
                    // The foreach below iterates this same list object, so only changes made to
                    // the list in place affect the order in which sections are handled.
                    ReorderExportSections(exportedSections);

                    foreach (var section in exportedSections)
                    {
                        // Null entries in the section list are skipped instead of failing the
                        // import.
                        if (section == null)
                        {
                            continue;
                        }

                        // Details are handled in ascending Item order, and any detail whose Data
                        // is empty is dropped. For example, details B and C with data and detail A
                        // without data are processed as B then C, and A is never processed.
                        foreach (var detail in section.Details.OrderBy(d => d.Item).Where(d => d.Data.Any()))
                        {
                            // Mission details are not processed here. Each one found overwrites
                            // the previous one, so if two sections both carry a Mission detail,
                            // only the one from the later section is kept.
                            if (detail.Item == ExportItemEnum.Mission)
                            {
                                missionDetailSection = detail;
                            }
                            else
                                await ProcessExportDetail(detail, ifExist);
                        }
                    }

                    // These lookups run after the whole detail loop, so records written by
                    // ProcessExportDetail in this transaction are included. Each list is loaded
                    // once and shared by the Connect steps that need it.
                    var departmentStationsEntity = await departmentStationRepository.GetAll().ToListAsync();
                    var objectCategoryEntities = await objectCategoryRepository.GetAll().Where(q => q.DeleteDate == null).ToListAsync();
                    var symbols = await symbolRepository.GetAll().ToListAsync();
                    var radioChannels = await radioChannelRepository.GetAll().ToListAsync();

                    // The Connect steps run only after all sections are processed, so a reference
                    // can point to an item imported from any section, earlier or later. Categories
                    // and departments are linked first, before the roles, users and receiver
                    // groups that receive the same department entity list.
                    await ConnectCategoryAndTypeWithParent(parentObjectCategory, objectCategoryEntities);
                    await ConnectDepartmentWithParent(parentDepartment, departmentStationsEntity);
                    await ConnectRole(rolesContract, departmentStationsEntity);
                    await ConnectUser(usersContract, departmentStationsEntity);
                    await ConnectReceiverGroup(receiverGroupToRoleMembers, departmentStationsEntity);
                    await ConnectResourceType(resourceTypesContract);
                    // Message types are connected before message subtypes and predefined messages,
                    // and alarm keywords are loaded after those.
                    await ConnectMessageType(messageTypesContract);
                    await ConnectMessageSubType(messageSubTypesContract);
                    await ConnectPredefinedMessage(predefinedMessagesContract);
                    await LoadAlarmKeywordsAsync(alarmKeywordsContract);
                    // Resources and resource groups are linked using the station symbol and
                    // landmark object types fetched at the start of Import.
                    await ConnectStations(resourcesContract, resourcesGroupContract, stationSymbol, landmarkObjectTypes);
                    await ConnectSectionAbbreviation(predefinedOrganogramsContract, symbols, radioChannels, departmentStationsEntity);

                    // The database transaction commits before the synchronization event
                    // transaction. If this commit throws, the event transaction is never
                    // committed.
                    await transaction.CommitAsync();
                    await synchronizationTransaction.Commit();
                }

                // The mission phase runs outside the data context scope and transaction that were
                // just disposed, and only when a non-empty Mission detail was seen in the loop.
                if (missionDetailSection != null)
                {
                    // The status notification is sent before the mission detail is processed,
                    // using a localization key as its argument.
                    await TrySendNotificationWhenStatusChanged("CxdfImportService_ImportMissions");
                    await ProcessExportDetail(missionDetailSection, ifExist);
                    // Cleans the missions collected in the field; the list is passed even when it
                    // is empty.
                    await CleanMissions(missionsToClean);
                }

                // Success is reported whether or not a mission detail was present, but only when
                // every earlier step completed without throwing.
                await FinishImport(ImportStatusResultEnum.Success, translatedClientMessages, userId);
                // The result is built from the same translated message list that was just handed
                // to FinishImport.
                return PrepareImportResultContract(translatedClientMessages);
            }
        }

        /// <summary>
        /// Deletes mission data for the given ids inside a synchronization handler scope. The scope
        /// is disposed by the using block after the delete task completes.
        /// </summary>
        private async Task CleanMissions(List<Guid> missionsToClean)
        {
            // Begin is called with null, and the scope wraps only the delete call, so it closes as
            // soon as the deletion has finished.
            using (synchronizationHandlerScopeProvider.Begin(null))
            {
                await elsMissionCleanerSubservice.DeleteMultipleMissionData(missionsToClean);
            }
        }
    }

}
