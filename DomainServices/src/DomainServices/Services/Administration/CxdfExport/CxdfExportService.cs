/*
 * Builds an export package from a set of tree items the user selected. For each ExportItemEnum
 * value that appears in the selection, it collects the GUIDs chosen under that value. It asks the
 * matching domain service for its exportable contracts, turns each contract into a JSON string
 * with Newtonsoft.Json, and wraps the strings in a CxdfExportSection. The sections and the running
 * assembly version go into a CxdfDto, and exportFileService.GetCompressedEncryptedData turns that
 * into the returned bytes. The class keeps no mutable state between calls, and the tree the user
 * picks from comes from cxdfExportTreeService.
 */
using Common;
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Enums;
using MiviZo.SymbolBuilder.Services;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Administration.Licenses;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Import.PredefinedLayerGroup;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization;
using Contracts.Administration.ObjectManagement;
using DomainServices.Dto;
using DomainServices.Interfaces.Administration.AlarmDetails;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Administration.CxdfExport;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Administration.PredefinedMessages;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Administration.VictimDiagnoseHints;
using DomainServices.Interfaces.Administration.VictimObservationHints;
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Administration.MessageTypes;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.ArcgisAccount;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.Reports;
using Interfaces.Administration.Reports;
using Newtonsoft.Json;
using DomainServices.Contracts.Administration.MessageTypes;

namespace DomainServices.Services.Administration.CxdfExport
{
    /// <summary>
    /// Most export work runs through the single Export entry point. The two tree methods at the end
    /// only pass calls to cxdfExportTreeService. Many services are stored under their own interface
    /// and are cast to IExportableEntityService&lt;T&gt; only at the point of use. If an
    /// implementation does not implement that generic interface for the given T, the cast throws
    /// InvalidCastException at export time, not at construction.
    /// </summary>
    public class CxdfExportService : ICxdfExportService
    {
        /// <summary>
        /// Used only for the TemplateMissions section, through a cast to IExportableEntityService
        /// of the mission import contract.
        /// </summary>
        private readonly IMissionService missionService;
        /// <summary>
        /// The global:: prefix makes the name resolve from the root Interfaces namespace. Inside
        /// the DomainServices namespace, an unqualified Interfaces.Administration.Reports could
        /// bind to DomainServices.Interfaces.Administration.Reports instead. Both namespaces are
        /// imported above.
        /// </summary>
        private readonly global::Interfaces.Administration.Reports.IReportsService reportsService;
        /// <summary>
        /// Receives the finished CxdfDto and produces the byte array that Export returns. No other
        /// method uses it.
        /// </summary>
        private readonly ICxdfExportFileService exportFileService;
        private readonly ISymbolService symbolService;
        private readonly IMessageTypeService messageTypeService;
        private readonly IMessageSubTypeService messageSubTypeService;
        private readonly IAlarmDetailService alarmDetailService;
        private readonly IPredefinedMessageService predefinedMessageService;
        private readonly IAlarmKeywordService alarmKeywordService;
        /// <summary>
        /// Shared by the LandmarkResources and StorageLocations sections. They differ only in the
        /// SystemLandmarkObjectTypeEnum value passed with the ids.
        /// </summary>
        private readonly ILandmarkObjectDataService landmarkObjectDataService;
        private readonly IVictimTriageLocationService victimTriageLocationService;
        private readonly IVictimDiagnoseHintService victimDiagnoseHintService;
        private readonly IVictimObservationHintService victimObservationHintService;
        private readonly IRadioChannelService radioChannelService;
        private readonly IMessageAbbreviationService messageAbbreviationService;
        private readonly IPredefinedOrganogramService predefinedOrganogramService;
        private readonly IResourceTypeService resourceTypeService;
        private readonly IDepartmentStationService departmentStationService;
        private readonly IResourceService resourceService;
        private readonly IRoleService roleService;
        /// <summary>
        /// Serves both the Users and the UserAndRole sections with the same call. The two sections
        /// therefore carry identical content for the same id list.
        /// </summary>
        private readonly IUserService userService;
        private readonly IResourceGroupTemplateService resourceGroupTemplateService;
        private readonly IMapPredefinedLayerService mapPredefinedLayerService;
        private readonly IArcgisAccountService arcgisAccountService;
        private readonly IMessageReceiverGroupService messageReceiverGroupService;
        private readonly IMapPredefinedLayerGroupService mapPredefinedLayerGroupService;
        /// <summary>
        /// Not used by the export path. It supplies the selection tree and the reset tree returned
        /// by the two public tree methods.
        /// </summary>
        private readonly ICxdfExportTreeService cxdfExportTreeService;
        private readonly IMissionPriorityService missionPriorityService;
        private readonly ICommunicationDeviceService communicationDeviceService;
        private readonly IDistrictService districtService;
        private readonly ISpecialEquipmentService specialEquipmentService;
        private readonly IActiveDirectorySettingsService activeDirectorySettingsService;
        private readonly IActiveDirectoryUserTypesService activeDirectoryUserTypesService;
        /// <summary>
        /// Used together with objectCategoryService only inside
        /// GetCombinedContractForTypesAndCategories, which merges both result lists into one
        /// section.
        /// </summary>
        private readonly ILandmarkObjectTypeService landmarkObjectTypeService;
        private readonly ISymbolBuilderService symbolBuilderService;
        private readonly IEmailService emailService;
        private readonly ILicenseActivationLoadingService activationLoadingService;
        private readonly ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService;
        private readonly IObjectCategoryService objectCategoryService;

        /// <summary>
        /// Only assigns each injected dependency to its field, with no null checks. A missing
        /// dependency surfaces as a NullReferenceException only when a section that needs it is
        /// exported or a tree is requested.
        /// </summary>
        public CxdfExportService(
            IMissionService missionService,
            global::Interfaces.Administration.Reports.IReportsService reportsService,
            ICxdfExportFileService exportFileService,
            ISymbolService symbolService,
            IMessageTypeService messageTypeService,
            IMessageSubTypeService messageSubTypeService,
            IAlarmDetailService alarmDetailService,
            IPredefinedMessageService predefinedMessageService,
            IAlarmKeywordService alarmKeywordService,
            ILandmarkObjectDataService landmarkObjectDataService,
            IVictimTriageLocationService victimTriageLocationService,
            IVictimDiagnoseHintService victimDiagnoseHintService,
            IVictimObservationHintService victimObservationHintService,
            IRadioChannelService radioChannelService,
            IMessageAbbreviationService messageAbbreviationService,
            IPredefinedOrganogramService predefinedOrganogramService,
            IResourceTypeService resourceTypeService,
            IDepartmentStationService departmentStationService,
            IResourceService resourceService, 
            IRoleService roleService, 
            IUserService userService, 
            IResourceGroupTemplateService resourceGroupTemplateService, 
            IMapPredefinedLayerService mapPredefinedLayerService, 
            IArcgisAccountService arcgisAccountService, 
            IMessageReceiverGroupService messageReceiverGroupService, 
            IMapPredefinedLayerGroupService mapPredefinedLayerGroupService, 
            ICxdfExportTreeService cxdfExportTreeService, 
            IMissionPriorityService missionPriorityService, 
            ICommunicationDeviceService communicationDeviceService, 
            IDistrictService districtService, 
            ISpecialEquipmentService specialEquipmentService, 
            IActiveDirectorySettingsService activeDirectorySettingsService, 
            IActiveDirectoryUserTypesService activeDirectoryUserTypesService, 
            ILandmarkObjectTypeService landmarkObjectTypeService, 
            ISymbolBuilderService symbolBuilderService, 
            IEmailService emailService, 
            ILicenseActivationLoadingService activationLoadingService,
            ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService, IObjectCategoryService objectCategoryService)
        {
            this.missionService = missionService;
            this.reportsService = reportsService;
            this.exportFileService = exportFileService;
            this.symbolService = symbolService;
            this.messageTypeService = messageTypeService;
            this.messageSubTypeService = messageSubTypeService;
            this.alarmDetailService = alarmDetailService;
            this.predefinedMessageService = predefinedMessageService;
            this.alarmKeywordService = alarmKeywordService;
            this.landmarkObjectDataService = landmarkObjectDataService;
            this.victimTriageLocationService = victimTriageLocationService;
            this.victimDiagnoseHintService = victimDiagnoseHintService;
            this.victimObservationHintService = victimObservationHintService;
            this.radioChannelService = radioChannelService;
            this.messageAbbreviationService = messageAbbreviationService;
            this.predefinedOrganogramService = predefinedOrganogramService;
            this.resourceTypeService = resourceTypeService;
            this.departmentStationService = departmentStationService;
            this.resourceService = resourceService;
            this.roleService = roleService;
            this.userService = userService;
            this.resourceGroupTemplateService = resourceGroupTemplateService;
            this.mapPredefinedLayerService = mapPredefinedLayerService;
            this.arcgisAccountService = arcgisAccountService;
            this.messageReceiverGroupService = messageReceiverGroupService;
            this.mapPredefinedLayerGroupService = mapPredefinedLayerGroupService;
            this.cxdfExportTreeService = cxdfExportTreeService;
            this.missionPriorityService = missionPriorityService;
            this.communicationDeviceService = communicationDeviceService;
            this.districtService = districtService;
            this.specialEquipmentService = specialEquipmentService;
            this.activeDirectorySettingsService = activeDirectorySettingsService;
            this.activeDirectoryUserTypesService = activeDirectoryUserTypesService;
            this.landmarkObjectTypeService = landmarkObjectTypeService;
            this.symbolBuilderService = symbolBuilderService;
            this.emailService = emailService;
            this.activationLoadingService = activationLoadingService;
            this.synchronizationConfigurationRetrievingService = synchronizationConfigurationRetrievingService;
            this.objectCategoryService = objectCategoryService;
        }

        /// <summary>
        /// Awaits the full CxdfDto before compressing and encrypting, so every selected section is
        /// fetched and serialized in memory first. An empty selection still produces a package
        /// whose Data list is empty.
        /// </summary>
        public async Task<byte[]> Export(List<CxdfExportSelectedTreeItemContract> selectedImportSections)
        {
            return exportFileService.GetCompressedEncryptedData(await GetCxdf(selectedImportSections));
        }

        /// <summary>
        /// Version is set from EnvironmentHelper.AssemblyVersion at export time. It travels
        /// alongside the data so a reader of the package can tell which build wrote it.
        /// </summary>
        private async Task<CxdfDto> GetCxdf(List<CxdfExportSelectedTreeItemContract> selectedImportSections)
        {
            CxdfDto cxdfDto = new CxdfDto();
            cxdfDto.Data = await GetExportableData(selectedImportSections);
            cxdfDto.Version = EnvironmentHelper.AssemblyVersion;
            return cxdfDto;
        }
        
        /// <summary>
        /// Walks the values from Enum.GetValues, which come back in order of their underlying
        /// numeric value. So the order of sections in the output follows the enum, not the order of
        /// the selection. Each enum value yields at most one section, even when many selected items
        /// share it.
        /// </summary>
        private async Task<List<CxdfExportSection>> GetExportableData(List<CxdfExportSelectedTreeItemContract> selectedSections)
        {
            List<CxdfExportSection> exportData = new();
            foreach (ExportItemEnum exportSection in Enum.GetValues(typeof(ExportItemEnum)))
            {
                // Skips every enum value with no selected item. Values never offered in the tree,
                // or not ticked, cost no service call.
                if (!selectedSections.Any(section => section.ImportSection == exportSection))
                    continue;

                // For example, a selection of {Id "Roles", ImportSection Roles} and {Id "3f2a…",
                // ImportSection Roles} gives a Roles section with one id. The header item's
                // non-GUID Id is dropped by GetExportEntityIds.
                List<Guid> entityIds = GetExportEntityIds(selectedSections, exportSection);
                // The list may be empty when only a section node was selected. The empty list is
                // still passed on to the service, which decides what an empty id list means.
                List<string> exportableEntities = await GetExportableEntities(exportSection, entityIds);
                // A section is added even when the service returned no entities, so an empty JSON
                // list still produces an entry.
                exportData.Add(CreateNewExportSection(exportableEntities, exportSection));
            }
            return exportData;
        }
        
        /// <summary>
        /// Keeps only items whose Id parses as a GUID and whose ImportSection equals the requested
        /// value, then parses each Id again to build the list. Items with non-GUID ids, such as
        /// category or section nodes, are silently excluded. Duplicate ids in the selection stay
        /// duplicated in the result.
        /// </summary>
        private List<Guid> GetExportEntityIds(List<CxdfExportSelectedTreeItemContract> selectedImportSections, ExportItemEnum exportSection)
        {
            return selectedImportSections
                .Where(s => Guid.TryParse(s.Id, out _) && s.ImportSection == exportSection)
                .Select(s => Guid.Parse(s.Id))
                .ToList();
        }
        
        /// <summary>
        /// The switch expression has no default arm. Any ExportItemEnum value that reaches it
        /// without a matching arm throws SwitchExpressionException, and a selected value always
        /// reaches it. So adding a member to the enum requires adding an arm here. Several pairs
        /// share one service and produce the same data: AlarmKeyword with MissionAbbreviation, and
        /// PredefinedOrganogram with SectionAbbreviation. Some arms never pass the id list:
        /// PredefinedResources, PredefinedGroups, Layers, LayerGroups, ArcGisSettings,
        /// Observations, Diagnosis, ReceiverGroups, Email, SyncSettings and Licence. Those export
        /// whatever their service returns, regardless of which items were ticked. The Email,
        /// SyncSettings and Licence arms wrap a single result in a one-element list so it fits the
        /// same serialization path.
        /// </summary>
        private async Task<List<string>> GetExportableEntities(ExportItemEnum exportItemEnum, List<Guid> exportEntityIds)
        {
            return exportItemEnum switch
            {
                ExportItemEnum.MessageType => GetSerializedObject(
                    await ((IExportableEntityService<MessageTypeInputFormContract>)messageTypeService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.JobType => GetSerializedObject(
                    await ((IExportableEntityService<MessageSubTypeImportContract>)messageSubTypeService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.PredefineMessage => GetSerializedObject(
                    await ((IExportableEntityService<FormPredefinedMessageInputContract>)predefinedMessageService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.AlarmKeyword or ExportItemEnum.MissionAbbreviation => GetSerializedObject(
                    await ((IExportableEntityService<FormAlarmKeywordInputContract>)alarmKeywordService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.AlarmDetail => GetSerializedObject(
                    await ((IExportableEntityService<AlarmDetailFormInputContract>)alarmDetailService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.RadioChannel => GetSerializedObject(
                    await ((IExportableEntityService<RadioChannelFormInputContract>)radioChannelService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.PredefinedOrganogram or ExportItemEnum.SectionAbbreviation => GetSerializedObject(
                    await ((IExportableEntityService<PredefinedOrganogramImportContract>)predefinedOrganogramService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.Symbols => GetSerializedObject(
                    await ((IExportableEntityService<SymbolFormInputContract>)symbolService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.ResourcesTypes => GetSerializedObject(
                    await ((IExportableEntityService<ResourceTypeImportContract>)resourceTypeService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.PredefinedResources => GetSerializedObject(
                    await ((IExportableEntityService<ResourceImportContract>)resourceService)
                    .GetEntitesToExport()),
                ExportItemEnum.PredefinedGroups => GetSerializedObject(
                    await resourceGroupTemplateService.GetEntitesGroupToExport()),
                ExportItemEnum.Layers => GetSerializedObject(
                    await ((IExportableEntityService<MapPredefinedLayerInputContract>)mapPredefinedLayerService)
                    .GetEntitesToExport()),
                ExportItemEnum.LandmarkResources => GetSerializedObject(
                    await landmarkObjectDataService.GetEntitesToExport(global::Common.Enums.EntityEnums.SystemLandmarkObjectTypeEnum.Resource, exportEntityIds)),
                ExportItemEnum.VictimTriageLocations => GetSerializedObject(
                    await ((IExportableEntityService<VictimTriageLocationFormInputContract>)victimTriageLocationService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.Roles => GetSerializedObject(
                    await ((IExportableEntityService<RoleImportContract>)roleService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.Users => GetSerializedObject(
                    await ((IExportableEntityService<UserImportContract>)userService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.UserAndRole => GetSerializedObject(
                        await ((IExportableEntityService<UserImportContract>)userService)
                        .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.Abbreviations => GetSerializedObject(
                    await ((IExportableEntityService<MessageAbbreviationFormInputContract>)messageAbbreviationService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.LayerGroups => GetSerializedObject(
                    await mapPredefinedLayerGroupService
                    .GetEntitesGroupToExport()),
                ExportItemEnum.ArcGisSettings => GetSerializedObject(
                    await arcgisAccountService
                    .GetEntitesToExport()),
                ExportItemEnum.Observations => GetSerializedObject(
                    await ((IExportableEntityService<VictimObservationHintFormInputContract>)victimObservationHintService)
                    .GetEntitesToExport()),
                ExportItemEnum.Diagnosis => GetSerializedObject(
                    await ((IExportableEntityService<VictimDiagnoseHintFormInputContract>)victimDiagnoseHintService)
                    .GetEntitesToExport()),
                ExportItemEnum.ReceiverGroups => GetSerializedObject(
                    await ((IExportableEntityService<MessageReceiverGroupsFormInputContract>)messageReceiverGroupService)
                    .GetEntitesToExport()),
                ExportItemEnum.CommunicationDevices => GetSerializedObject(
                    await ((IExportableEntityService<CommunicationDeviceFormInputContract>)communicationDeviceService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.DepartmentStation => GetSerializedObject(
                    await ((IExportableEntityService<DepartmentStationImportContract>)departmentStationService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.StorageLocations => GetSerializedObject(
                    await landmarkObjectDataService.GetEntitesToExport(global::Common.Enums.EntityEnums.SystemLandmarkObjectTypeEnum.AidWarehouse, exportEntityIds)),
                ExportItemEnum.MissionPriority => GetSerializedObject(
                    await ((IExportableEntityService<MissionPriorityFormInputContract>)missionPriorityService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.Districts => GetSerializedObject(
                    await ((IExportableEntityService<DistrictFormInputContract>)districtService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.SpecialEquipments => GetSerializedObject(
                    await ((IExportableEntityService<SpecialEquipmentFormInputContract>)specialEquipmentService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.Reports => GetSerializedObject(
                    await ((IExportableEntityService<ReportFormInputContract>)reportsService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.TemplateMissions => GetSerializedObject(
                    await ((IExportableEntityService<global::Contracts.Import.MissionFormImportInputContract>)missionService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.ActiveDirectorySettings => GetSerializedObject(
                    await ((IExportableEntityService<ActiveDirectorySettingsContract>)activeDirectorySettingsService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.UsersTypesActiveDirectoryGroup => GetSerializedObject(
                    await ((IExportableEntityService<ActiveDirectoryUserTypesMappingsFormContract>)activeDirectoryUserTypesService)
                    .GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.LandmarkObjectTypesAndCategories => GetSerializedObject(
                    await GetCombinedContractForTypesAndCategories(exportEntityIds)),
                ExportItemEnum.SymbolBuilder => GetSerializedObject(
                    await symbolBuilderService.GetEntitesToExport(exportEntityIds)),
                ExportItemEnum.Email => GetSerializedObject(
                    new List<EmailExportContract>
                    {
                        await emailService.GetEmailSettingsToExport()
                    }),
                ExportItemEnum.SyncSettings => GetSerializedObject(
                    new List<SynchronizationConfigurationFormInputContractBase>
                    {
                        await synchronizationConfigurationRetrievingService.GetSynchronizationConfigurationToExport()
                    }),
                ExportItemEnum.Licence => GetSerializedObject(
                    new List<LicenseFormInputContractBase>
                    {
                        await activationLoadingService.GetLicenseXmlToExport()
                    })
            };
        }

        /// <summary>
        /// Passes the same id list to both the category service and the landmark object type
        /// service. The selection tree mixes categories and types under one section, so each
        /// service receives ids that may belong to the other.
        /// </summary>
        private async Task<List<LandmarkObjectTypeAndCategoryImportContract>> GetCombinedContractForTypesAndCategories(List<Guid> exportEntityIds)
        {
            // Categories are fetched and added first, so in the combined list every category
            // precedes every type.
            var categories = await ((IExportableEntityService<ObjectCategoryImportContract>)objectCategoryService).GetEntitesToExport(exportEntityIds);
            var types = await ((IExportableEntityService<LandmarkObjectTypImportContract>)landmarkObjectTypeService).GetEntitesToExport(exportEntityIds);
            var combined = new List<LandmarkObjectTypeAndCategoryImportContract>();
            // Categories have no symbol, so Guid.Empty fills that slot. Each Id is read through
            // .Value, so an entry whose Id has no value throws InvalidOperationException instead
            // of being skipped.
            combined.AddRange(categories.Select(c => new LandmarkObjectTypeAndCategoryImportContract(c.Name, c.Id.Value, c.ParentCategoryName, Guid.Empty)));
            // Types carry their own SymbolId. With two categories and three types, the result
            // holds five entries: the first two with Guid.Empty as symbol, and the last three with
            // their type's symbol.
            combined.AddRange(types.Select(t => new LandmarkObjectTypeAndCategoryImportContract(t.Name, t.Id.Value, t.ParentCategoryName, t.SymbolId)));
            // The merged list goes through GetSerializedObject like any other section, so each
            // entry becomes one JSON string in the LandmarkObjectTypesAndCategories section.
            return combined;
        }

        /// <summary>
        /// Serializes each entity to its own JSON string with default Newtonsoft settings and keeps
        /// the input order. An empty list gives an empty list, while a null list makes Select throw
        /// ArgumentNullException. A null element, such as a null single result wrapped by the
        /// Email, SyncSettings or Licence arms, becomes the string "null". The
        /// IFormInputContractBase constraint means every service result used above must be a list
        /// of contracts implementing that interface.
        /// </summary>
        private List<string> GetSerializedObject<T>(IList<T> exportableEntities) where T : IFormInputContractBase
        {
            return exportableEntities
                        .Select(e => JsonConvert.SerializeObject(e))
                        .ToList();
        }

        /// <summary>
        /// The category comes from EnumHelper.GetImportItemCategory applied to the boxed value. The
        /// same object is then unboxed back to ExportItemEnum for the detail. Passing anything
        /// other than a boxed ExportItemEnum would throw InvalidCastException at that unboxing.
        /// </summary>
        private CxdfExportSection CreateNewExportSection(List<string> entitesJsonList, object item)
        {
            return new CxdfExportSection(EnumHelper.GetImportItemCategory(item),
                new CxdfExportDetail((ExportItemEnum)item, entitesJsonList));
        }
        
        /// <summary>
        /// Returns the tree from which the caller builds the selection list later passed to Export.
        /// The tree's item ids and ImportSection values are what GetExportEntityIds filters on.
        /// </summary>
        public async Task<CxdfExportTreeContract> GetExportTree()
        {
            return await cxdfExportTreeService.GetExportTree();
        }

        /// <summary>
        /// Passes the call to the tree service's GetResetDbTree unchanged. This class adds no
        /// filtering or export logic to the reset tree.
        /// </summary>
        public async Task<CxdfExportTreeContract> GetResetDbStructureTreeAsync()
        {
            return await cxdfExportTreeService.GetResetDbTree();
        }
    }
}
