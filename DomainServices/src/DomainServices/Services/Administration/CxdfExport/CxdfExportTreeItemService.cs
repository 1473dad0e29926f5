/*
 * Builds flat lists of items for the CXDF export tree, one public method per kind of exportable
 * entity. Each method awaits a single injected service, usually its GetEntitesToExport query, and
 * maps every returned entity to a CxdfExportTreeItemContract. That contract carries the entity id
 * as a string, a display text and an ExportItemEnum section tag, and the results are materialised
 * with ToList. The services are stored once in readonly fields and no other state is kept, so the
 * methods are independent and can be called in any order or concurrently as far as this class is
 * concerned. Only the user method filters its results.
 */
using static Common.Consts;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Contracts.Administration.Users;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.AlarmDetails;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.ArcgisAccount;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Administration.CxdfExport;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Administration.MessageTypes;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Administration.PredefinedMessages;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Symbols;
using Interfaces.Administration.Reports;
using Contracts.Administration.ObjectManagement;
using MiviZo.SymbolBuilder.Services;
using Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.ObjectManagement;

namespace DomainServices.Services.Administration.CxdfExport;

public class CxdfExportTreeItemService : ICxdfExportTreeItemService
{
    /// <summary>
    /// Each of these 26 fields holds one constructor-injected service, and each public method below
    /// reads exactly one of them, so removing a dependency means removing the method that uses it.
    /// </summary>
    private readonly IMissionService _missionService;
    private readonly IReportsService _reportsService;
    private readonly ISymbolService _symbolService;
    private readonly IMessageTypeService _messageTypeService;
    private readonly IMessageSubTypeService _messageSubTypeService;
    private readonly IAlarmDetailService _alarmDetailService;
    private readonly IPredefinedMessageService _predefinedMessageService;
    private readonly IAlarmKeywordService _alarmKeywordService;
    private readonly ILandmarkObjectDataService _landmarkObjectDataService;
    private readonly IVictimTriageLocationService _victimTriageLocationService;
    private readonly IRadioChannelService _radioChannelService;
    private readonly IMessageAbbreviationService _messageAbbreviationService;
    private readonly IPredefinedOrganogramService _predefinedOrganogramService;
    private readonly IResourceTypeService _resourceTypeService;
    private readonly IDepartmentStationService _departmentStationService;
    private readonly IRoleService _roleService;
    private readonly IUserService _userService;
    private readonly IArcgisAccountService _arcgisAccountService;
    private readonly IMissionPriorityService _missionPriorityService;
    private readonly ICommunicationDeviceService _communicationDeviceService;
    private readonly IDistrictService _districtService;
    private readonly ISpecialEquipmentService _specialEquipmentService;
    private readonly IObjectCategoryService _objectCategoryService;
    private readonly ILandmarkObjectTypeService _objectTypesService;
    private readonly ISymbolBuilderService _symbolBuilderService;
    private readonly IActiveDirectorySettingsService _activeDirectorySettingsService;

    /// <summary>
    /// The constructor only assigns its arguments and does not check for null, so a missing
    /// dependency shows up as a NullReferenceException only when the method that uses it is
    /// awaited.
    /// </summary>
    public CxdfExportTreeItemService(IMissionService missionService,
    IReportsService reportsService,
    ISymbolService symbolService,
    IMessageTypeService messageTypeService,
    IMessageSubTypeService messageSubTypeService,
    IAlarmDetailService alarmDetailService,
    IPredefinedMessageService predefinedMessageService,
    IAlarmKeywordService alarmKeywordService,
    ILandmarkObjectDataService landmarkObjectDataService,
    IVictimTriageLocationService victimTriageLocationService,
    IRadioChannelService radioChannelService,
    IMessageAbbreviationService messageAbbreviationService,
    IPredefinedOrganogramService predefinedOrganogramService,
    IResourceTypeService resourceTypeService,
    IDepartmentStationService departmentStationService,
    IRoleService roleService,
    IUserService userService,
    IArcgisAccountService arcgisAccountService,
    IMissionPriorityService missionPriorityService,
    ICommunicationDeviceService communicationDeviceService,
    IDistrictService districtService,
    ISpecialEquipmentService specialEquipmentService,
    IObjectCategoryService objectCategoryService,
    ILandmarkObjectTypeService objectTypesService,
    ISymbolBuilderService symbolBuilderService,
    IActiveDirectorySettingsService activeDirectorySettingsService)
    {
        _missionService = missionService;
        _reportsService = reportsService;
        _symbolService = symbolService;
        _messageTypeService = messageTypeService;
        _messageSubTypeService = messageSubTypeService;
        _alarmDetailService = alarmDetailService;
        _predefinedMessageService = predefinedMessageService;
        _alarmKeywordService = alarmKeywordService;
        _landmarkObjectDataService = landmarkObjectDataService;
        _victimTriageLocationService = victimTriageLocationService;
        _radioChannelService = radioChannelService;
        _messageAbbreviationService = messageAbbreviationService;
        _predefinedOrganogramService = predefinedOrganogramService;
        _resourceTypeService = resourceTypeService;
        _departmentStationService = departmentStationService;
        _roleService = roleService;
        _userService = userService;
        _arcgisAccountService = arcgisAccountService;
        _missionPriorityService = missionPriorityService;
        _communicationDeviceService = communicationDeviceService;
        _districtService = districtService;
        _specialEquipmentService = specialEquipmentService;
        _objectCategoryService = objectCategoryService;
        _objectTypesService = objectTypesService;
        _symbolBuilderService = symbolBuilderService;
        _activeDirectorySettingsService = activeDirectorySettingsService;
    }

    /// <summary>
    /// Items come from the alarm keyword service but are tagged MissionAbbreviation, so the section
    /// tag, not the source service, decides where the item lands in the export tree; the keyword
    /// Name becomes the description.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetMissionAbbreviations()
    {
        return (from s in await _alarmKeywordService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.MissionAbbreviation }).ToList();
    }
    /// <summary>
    /// The entity's Abbreviation, not a name, is used as the description here.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetAbbreviations()
    {
        return (from s in await _messageAbbreviationService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Abbreviation,
            ImportSection = ExportItemEnum.Abbreviations }).ToList();
    }

    /// <summary>
    /// Predefined organogram entries are listed by their Abbreviation and tagged
    /// SectionAbbreviation.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetSectionAbbreviations()
    {
        return (from s in await _predefinedOrganogramService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Abbreviation,
            ImportSection = ExportItemEnum.SectionAbbreviation }).ToList();
    }
    /// <summary>
    /// An empty export set from the service yields an empty list, not null, because the query
    /// projection over an empty sequence still materialises a list.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetRadioChannels()
    {
        return (from s in await _radioChannelService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.RadioChannel }).ToList();
    }

    /// <summary>
    /// The description uses a null-conditional access, so an account whose ArcgisInputContract is
    /// null still produces an item, only with a null Description.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetArcgisAccounts()
    {
        return (from s in await _arcgisAccountService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.ArcgisInputContract?.UserName,
            ImportSection = ExportItemEnum.ArcGisAccount }).ToList();
    }

    /// <summary>
    /// Department stations are listed by Name under the DepartmentStation section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetDepartmentStationsExportTreeNode()
    {
        return (from s in await _departmentStationService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.DepartmentStation }).ToList();
    }

    /// <summary>
    /// Roles are listed by Name under the Roles section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetRolesExportTreeNode()
    {
        return (from s in await _roleService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.Roles }).ToList();
    }

    /// <summary>
    /// One method serves two tree sections, chosen by fetchAdminUsers, and localOnly adds a second
    /// filter on top of the first; the returned section tag follows fetchAdminUsers so the two
    /// calls never mix tags.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetUsersExportTreeNode(bool fetchAdminUsers, bool localOnly = false)
    {
        // The type filter splits users into two disjoint sets: with fetchAdminUsers true only
        // TypeOfUserEnum.Administrator users remain, with false every other type remains, so
        // calling it once with each value covers every exported user exactly once.
        var userList = (await _userService.GetEntitesToExport()).Where(q => fetchAdminUsers ? q.TypeOfUserEnum == TypeOfUserEnum.Administrator : q.TypeOfUserEnum != TypeOfUserEnum.Administrator);
        // When localOnly is set, a user is kept if it has a non-empty ClientName and a Password
        // that is neither null nor the literal "########", or if its Id equals
        // UsersIds.AdministratorId, which comes from Common.Consts through the static using.
        // Because this Where is chained after the type filter, the Id exception only rescues a
        // user that already passed that filter. For example, with fetchAdminUsers false and
        // localOnly true, a non-administrator with ClientName "x" and Password "########" is
        // dropped, while one with Password "abc" is kept.
        if (localOnly)
            userList = userList.Where(u => (!string.IsNullOrEmpty(u.ClientName) && u.Password != null && u.Password != "########") || u.Id == UsersIds.AdministratorId);

        // The query over userList is still deferred until ToList runs, so both Where filters are
        // applied here in a single pass over the service result.
        return (from s in userList select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = fetchAdminUsers ? ExportItemEnum.AdminUsers : ExportItemEnum.Users }).ToList();
    }
    /// <summary>
    /// Categories share the CategoriesAndTypes tag with the types returned by GetTypesExportNode,
    /// so the tag alone does not tell a category item from a type item.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetCategoriesExportNode()
    {
        return (from s in await _objectCategoryService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.CategoriesAndTypes }).ToList();
    }

    /// <summary>
    /// Landmark object types are tagged CategoriesAndTypes, the same section as the categories
    /// above.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetTypesExportNode()
    {
        return (from s in await _objectTypesService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.CategoriesAndTypes }).ToList();
    }

    /// <summary>
    /// Victim triage locations are listed by Name under the VictimTriageLocations section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetVictimTriageLocationsExportNode()
    {
        return (from s in await _victimTriageLocationService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.VictimTriageLocations }).ToList();
    }

    /// <summary>
    /// Unlike the other methods, this one passes a filter to the export query,
    /// SystemLandmarkObjectTypeEnum.Hospital, so only landmark objects of that system type become
    /// Hospitals items.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetHospitalsExportTreeNode()
    {
        return (from s in (await _landmarkObjectDataService.GetEntitesToExport(SystemLandmarkObjectTypeEnum.Hospital))
            select new CxdfExportTreeItemContract() { EntityId = s.Id.ToString(), Description = s.Name, ImportSection = ExportItemEnum.Hospitals }).ToList();
    }

    /// <summary>
    /// Symbols are not fetched through an export query but through the general symbol search.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetSymbolsExportTreeNode()
    {
        // Category All is set so that the search is not limited to one symbol category; the result
        // is a wrapper whose Symbols collection is what gets projected.
        var symbols = await _symbolService.GetSymbols(new GetSymbolsSearchContract() { Category = SymbolCategoryEnum.All });
        // SymbolName is the description here, and every symbol returned by the search becomes an
        // item tagged Symbols.
        return (from s in symbols.Symbols select new CxdfExportTreeItemContract() { EntityId = s.Id.ToString(), Description = s.SymbolName, ImportSection = ExportItemEnum.Symbols } ).ToList();
    }

    /// <summary>
    /// Resource types are read with GetAllAsync rather than an export-specific query, so every
    /// resource type the service returns is offered, with its Type text as the description.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetTypesOfResourcesExportNode()
    {
        return (from s in await _resourceTypeService.GetAllAsync() select new CxdfExportTreeItemContract() { 
                EntityId = s.Id.ToString(), Description = s.Type, ImportSection = ExportItemEnum.ResourcesTypes }).ToList();
    }

    /// <summary>
    /// Alarm details are listed by Name under the AlarmDetail section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetAlarmDetails()
    {
        return (from s in await _alarmDetailService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.AlarmDetail }).ToList();
    }

    /// <summary>
    /// The message Text itself is shown as the description, since predefined messages are
    /// identified here by their content rather than by a name.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetPredefinedMessages()
    {
        return (from s in await _predefinedMessageService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Text,
            ImportSection = ExportItemEnum.PredefineMessage }).ToList();
        
    }

    /// <summary>
    /// Message subtypes are tagged JobType, so consumers looking for them must use that section
    /// value.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetMessageSubTypes()
    {
        return (from s in await _messageSubTypeService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.JobType }).ToList();
    }

    /// <summary>
    /// Message types are listed by Name under the MessageType section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetMessageTypes()
    {
        return (from s in await _messageTypeService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.MessageType }).ToList();
    }

    /// <summary>
    /// Mission priorities are listed by Name under the MissionPriority section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetMissionPriority()
    {
        return (from s in await _missionPriorityService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.MissionPriority }).ToList();
    }
    
    /// <summary>
    /// Communication devices are described by their MonitoringId value instead of a name.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetCommunicationDevices()
    {
        return (from s in await _communicationDeviceService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.MonitoringId,
            ImportSection = ExportItemEnum.CommunicationDevices }).ToList();
    }

    /// <summary>
    /// Reports are listed by Name under the Reports section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetReports()
    {
        return (from s in await _reportsService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.Reports }).ToList();
    }
    /// <summary>
    /// Missions are described by their GlobaYearId value, which is copied to the description as it
    /// is.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetMissions()
    {
        return (from s in await _missionService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.GlobaYearId,
            ImportSection = ExportItemEnum.Mission }).ToList();
    }

    /// <summary>
    /// Districts are listed by Name under the Districts section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetDistricts()
    {
        return (from s in await _districtService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.Districts }).ToList();
    }

    /// <summary>
    /// Special equipment entries are listed by Name under the SpecialEquipments section.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetSpecialEquipments()
    {
        return (from s in await _specialEquipmentService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.SpecialEquipments }).ToList();
    }

    /// <summary>
    /// Each active directory settings entry is described by its ActiveDirectoryDomainName and
    /// tagged ActiveDirectorySettings.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetActiveDirectoryGroups()
    {
        return (from s in await _activeDirectorySettingsService.GetEntitesToExport() select new CxdfExportTreeItemContract()
        {
            EntityId = s.Id.ToString(),
            Description = s.ActiveDirectoryDomainName,
            ImportSection = ExportItemEnum.ActiveDirectorySettings
        }).ToList();
    }

    /// <summary>
    /// Entries from the symbol builder service are listed by Name under the SymbolBuilder section,
    /// separately from the symbols returned by GetSymbolsExportTreeNode.
    /// </summary>
    public async Task<List<CxdfExportTreeItemContract>> GetSymbolBuilderChildNodes()
    {
        return (from s in await _symbolBuilderService.GetEntitesToExport() select new CxdfExportTreeItemContract() {
            EntityId = s.Id.ToString(),
            Description = s.Name,
            ImportSection = ExportItemEnum.SymbolBuilder }).ToList();
    }
}
