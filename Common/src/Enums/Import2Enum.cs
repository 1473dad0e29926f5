/*
 * Importable data kinds, each paired with a translation key for its label and an ImportCategory
 * attribute naming the AdminCategoryEnum group it belongs to. The members are not ordered by
 * group: Dictionaries, Resources, TacticalMap, Victims and UserAdministration entries are
 * interleaved, so grouping depends on reading the attribute rather than on position or value.
 */
using Common.Attributes;

namespace Common.Enums;

public enum Import2Enum
{
    /// <summary>
    /// There is no initializer, so MessageType is 0 and each following member adds one: JobType 1,
    /// PredefineMessage 2, and so on up to OnMaps 29.
    /// </summary>
    [TranslationKey("CxdfExportTreeContract_MessageTypes")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    MessageType,

    [TranslationKey("CxdfExportTreeContract_MessageSubTypes")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    JobType,

    [TranslationKey("CxdfExportTreeContract_PredefinedMessages")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    PredefineMessage,

    [TranslationKey("CxdfExportTreeContract_MissionAbbreviations")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    MissionAbbreviation,

    [TranslationKey("CxdfExportTreeContract_AlarmDetails")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    AlarmDetail,

    [TranslationKey("CxdfExportTreeContract_RadioChannels")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    RadioChannel,

    [TranslationKey("CxdfExportTreeContract_Organograms")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    SectionAbbreviation,

    /// <summary>
    /// StagingAreaAbreviation is 7 and carries the same translation key as Users,
    /// PredefinedGroupsGroupLeaders and Folders, so these four share one label.
    /// </summary>
    [TranslationKey("CxdfExportTreeContract_Users")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    StagingAreaAbreviation,

    [TranslationKey("CxdfExportTreeContract_Symbols")]
    [ImportCategory(AdminCategoryEnum.Resources)]
    Symbols,

    [TranslationKey("CxdfExportTreeContract_TypesOfResources")]
    [ImportCategory(AdminCategoryEnum.Resources)]
    ResourcesTypes,

    [TranslationKey("CxdfExportTreeContract_PredefinedResources")]
    [ImportCategory(AdminCategoryEnum.Resources)]
    PredefinedResources,

    [TranslationKey("CxdfExportTreeContract_PredefinedGroups")]
    [ImportCategory(AdminCategoryEnum.Resources)]
    PredefinedGroups,
    
    /// <summary>
    /// Layers is 12 and is the first TacticalMap entry; LayerGroups 18, ArcGisAccount 19, Folders
    /// 26, Telematics 27, MapTemplates 28 and OnMaps 29 join the same category.
    /// </summary>
    [TranslationKey("CxdfExportTreeContract_Layers")]
    [ImportCategory(AdminCategoryEnum.TacticalMap)]
    Layers,
    
    [TranslationKey("CxdfExportTreeContract_Hospitals")]
    [ImportCategory(AdminCategoryEnum.Victims)]
    Hospitals,
    
    [TranslationKey("CxdfExportTreeContract_VictimTriageLocation")]
    [ImportCategory(AdminCategoryEnum.Victims)]
    VictimTriageLocations,
    
    [TranslationKey("CxdfExportTreeContract_Roles")]
    [ImportCategory(AdminCategoryEnum.UserAdministration)]
    Roles,
    
    [TranslationKey("CxdfExportTreeContract_Users")]
    [ImportCategory(AdminCategoryEnum.UserAdministration)]
    Users,
    
    [TranslationKey("CxdfExportTreeContract_Abbreviations")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    Abbreviations,
    
    [TranslationKey("CxdfExportTreeContract_LayerGroups")]
    [ImportCategory(AdminCategoryEnum.TacticalMap)]
    LayerGroups,
    
    [TranslationKey("CxdfExportTreeContract_ArcgisAccounts")]
    [ImportCategory(AdminCategoryEnum.TacticalMap)]
    ArcGisAccount,
    
    [TranslationKey("CxdfExportTreeContract_Observations")]
    [ImportCategory(AdminCategoryEnum.Victims)]
    Observations,
    
    [TranslationKey("CxdfExportTreeContract_Diagnosis")]
    [ImportCategory(AdminCategoryEnum.Victims)]
    Diagnosis,
    
    [TranslationKey("CxdfExportTreeContract_ReceiversGroups")]
    [ImportCategory(AdminCategoryEnum.UserAdministration)]
    ReceiverGroups,

    /// <summary>
    /// PredefinedGroupsGroupLeaders is 23 and belongs to Resources, even though it follows
    /// UserAdministration entries.
    /// </summary>
    [TranslationKey("CxdfExportTreeContract_Users")]
    [ImportCategory(AdminCategoryEnum.Resources)]
    PredefinedGroupsGroupLeaders,

    [TranslationKey("CxdfExportTreeContract_PredefinedMonitoringIds")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    PredefinedMonitoringId,
    
    [TranslationKey("CxdfExportTreeContract_DepartmentStations")]
    [ImportCategory(AdminCategoryEnum.UserAdministration)]
    DepartmentStation,
    
    [TranslationKey("CxdfExportTreeContract_Users")]
    [ImportCategory(AdminCategoryEnum.TacticalMap)]
    Folders,
    
    [TranslationKey("CxdfExportTreeContract_Telematics")]
    [ImportCategory(AdminCategoryEnum.TacticalMap)]
    Telematics,
    
    [TranslationKey("CxdfExportTreeContract_MapTemplates")]
    [ImportCategory(AdminCategoryEnum.TacticalMap)]
    MapTemplates,
    
    [TranslationKey("CxdfExportTreeContract_OnMaps")]
    [ImportCategory(AdminCategoryEnum.TacticalMap)]
    OnMaps,

    /// <summary>
    /// The explicit 31 leaves 30 unused after OnMaps 29; inserting a member anywhere above here
    /// shifts the implicit values of every member after it, up to OnMaps.
    /// </summary>
    [TranslationKey("CxdfExportTreeContract_Stations")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    Stations = 31,

    /// <summary>
    /// The explicit 33 leaves 32 unused; Districts, SpecialEquipments and Reports continue
    /// implicitly as 34, 35 and 36.
    /// </summary>
    [TranslationKey("CxdfExportTreeContract_MissionPriorities")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    MissionPriority = 33,

    [TranslationKey("CxdfExportTreeContract_Districts")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    Districts,

    [TranslationKey("CxdfExportTreeContract_SpecialEquipments")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    SpecialEquipments,
    
    [TranslationKey("CxdfExportTreeContract_Reports")]
    [ImportCategory(AdminCategoryEnum.Dictionaries)]
    Reports,
}
