/*
 * Lists the items of administration export and import. Members up to Licence each carry a
 * translation key and one ImportCategory naming their AdminCategoryEnum group; members from
 * ADCredentialType on carry neither. Numbers are explicit and not contiguous: 30, 32 and 50 are
 * unused, so a cast from those numbers gives an unnamed value.
 */
using Common.Attributes;

namespace Common.Enums
{
    /// <summary>
    /// Of the 44 tagged members, Dictionaries holds 17, TacticalMap 7, Resources 5,
    /// UserAdministration 5, Victims 4, Application 3, ActiveDirectory 2 and LandmarkObject 1; none
    /// uses AdminCategoryEnum.CategoriesAndTypes.
    /// </summary>
    public enum ExportItemEnum
    {
        /// <summary>
        /// Values 0 to 7 all sit in Dictionaries; later Dictionaries members are 17, 24, 31, 33 to
        /// 36, 39 and 41.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_MessageTypes")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        MessageType = 0,
        [TranslationKey("CxdfExportTreeContract_MessageSubTypes")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        JobType = 1,
        [TranslationKey("CxdfExportTreeContract_PredefinedMessages")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        PredefineMessage = 2,
        [TranslationKey("CxdfExportTreeContract_MissionAbbreviations")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        MissionAbbreviation = 3,
        [TranslationKey("CxdfExportTreeContract_AlarmDetails")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        AlarmDetail = 4,
        [TranslationKey("CxdfExportTreeContract_RadioChannels")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        RadioChannel = 5,
        [TranslationKey("CxdfExportTreeContract_Organograms")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        SectionAbbreviation = 6,
        /// <summary>
        /// Uses the same translation key as Users, PredefinedGroupsGroupLeaders and Folders.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Users")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        StagingAreaAbreviation = 7,
        /// <summary>
        /// Resources members are 8 to 11 and 23.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Symbols")]
        [ImportCategory(AdminCategoryEnum.Resources)]
        Symbols = 8,
        [TranslationKey("CxdfExportTreeContract_TypesOfResources")]
        [ImportCategory(AdminCategoryEnum.Resources)]
        ResourcesTypes = 9,
        [TranslationKey("CxdfExportTreeContract_PredefinedResources")]
        [ImportCategory(AdminCategoryEnum.Resources)]
        PredefinedResources = 10,
        [TranslationKey("CxdfExportTreeContract_PredefinedGroups")]
        [ImportCategory(AdminCategoryEnum.Resources)]
        PredefinedGroups = 11,
        /// <summary>
        /// TacticalMap members are 12, 18, 19 and 26 to 29.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Layers")]
        [ImportCategory(AdminCategoryEnum.TacticalMap)]
        Layers = 12,
        /// <summary>
        /// Victims members are 13, 14, 20 and 21.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Hospitals")]
        [ImportCategory(AdminCategoryEnum.Victims)]
        Hospitals = 13,
        [TranslationKey("CxdfExportTreeContract_VictimTriageLocation")]
        [ImportCategory(AdminCategoryEnum.Victims)]
        VictimTriageLocations = 14,
        /// <summary>
        /// UserAdministration members are 15, 16, 22, 25 and 42.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Roles")]
        [ImportCategory(AdminCategoryEnum.UserAdministration)]
        Roles = 15,
        [TranslationKey("CxdfExportTreeContract_Users")]
        [ImportCategory(AdminCategoryEnum.UserAdministration)]
        Users = 16,
        [TranslationKey("CxdfExportTreeContract_Abbreviations")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        Abbreviations = 17,
        [TranslationKey("CxdfExportTreeContract_LayerGroups")]
        [ImportCategory(AdminCategoryEnum.TacticalMap)]
        LayerGroups = 18,
        [TranslationKey("CxdfExportTreeContract_ArcgisAccounts")]
        [ImportCategory(AdminCategoryEnum.TacticalMap)]
        ArcGisAccount = 19,
        [TranslationKey("CxdfExportTreeContract_Observations")]
        [ImportCategory(AdminCategoryEnum.Victims)]
        Observations = 20,
        [TranslationKey("CxdfExportTreeContract_Diagnosis")]
        [ImportCategory(AdminCategoryEnum.Victims)]
        Diagnosis = 21,
        [TranslationKey("CxdfExportTreeContract_ReceiversGroups")]
        [ImportCategory(AdminCategoryEnum.UserAdministration)]
        ReceiverGroups = 22,
        /// <summary>
        /// Numbered 23 but grouped with PredefinedGroups under Resources, and keyed like Users.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Users")]
        [ImportCategory(AdminCategoryEnum.Resources)]
        PredefinedGroupsGroupLeaders = 23,
        [TranslationKey("CxdfExportTreeContract_PredefinedMonitoringIds")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        PredefinedMonitoringId = 24,
        [TranslationKey("CxdfExportTreeContract_DepartmentStations")]
        [ImportCategory(AdminCategoryEnum.UserAdministration)]
        DepartmentStation = 25,
        /// <summary>
        /// Keyed like Users while grouped under TacticalMap.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Users")]
        [ImportCategory(AdminCategoryEnum.TacticalMap)]
        Folders=26,

        [TranslationKey("CxdfExportTreeContract_Telematics")]
        [ImportCategory(AdminCategoryEnum.TacticalMap)]
        Telematics=27,

        [TranslationKey("CxdfExportTreeContract_MapTemplates")]
        [ImportCategory(AdminCategoryEnum.TacticalMap)] 
        MapTemplates = 28,
        [TranslationKey("CxdfExportTreeContract_OnMaps")]
        [ImportCategory(AdminCategoryEnum.TacticalMap)]
        OnMaps = 29,
        /// <summary>
        /// Follows OnMaps at 29, leaving 30 unused.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Stations")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        Stations = 31,

        /// <summary>
        /// 32 is unused.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_MissionPriorities")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        MissionPriority = 33,

        [TranslationKey("CxdfExportTreeContract_Districts")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        Districts = 34,

        [TranslationKey("CxdfExportTreeContract_SpecialEquipments")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        SpecialEquipments = 35,

        [TranslationKey("CxdfExportTreeContract_Reports")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        Reports = 36,

        /// <summary>
        /// ActiveDirectory holds only this member and the next.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_ActiveDirectoryGroup")]
        [ImportCategory(AdminCategoryEnum.ActiveDirectory)]
        ActiveDirectoryGroup = 37,

        [TranslationKey("CxdfExportTreeContract_UsersTypesActiveDirectoryGroup")]
        [ImportCategory(AdminCategoryEnum.ActiveDirectory)]
        UsersTypesActiveDirectoryGroup = 38,
        /// <summary>
        /// Grouped under Dictionaries.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Mission")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        Mission = 39,
        /// <summary>
        /// Its translation key matches AdminCategoryEnum.CategoriesAndTypes, yet its ImportCategory
        /// is LandmarkObject.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_CategoriesAndTypes")]
        [ImportCategory(AdminCategoryEnum.LandmarkObject)]
        CategoriesAndTypes = 40,
        [TranslationKey("CxdfExportTreeContract_SymbolBuilder")]
        [ImportCategory(AdminCategoryEnum.Dictionaries)]
        SymbolBuilder = 41,
        [TranslationKey("CxdfExportTreeContract_AdminUsers")]
        [ImportCategory(AdminCategoryEnum.UserAdministration)]
        AdminUsers = 42,
        /// <summary>
        /// Application members are 43 to 45, the last tagged values.
        /// </summary>
        [TranslationKey("CxdfExportTreeContract_Email")]
        [ImportCategory(AdminCategoryEnum.Application)]
        Email = 43,
        [TranslationKey("CxdfExportTreeContract_SyncSettings")]
        [ImportCategory(AdminCategoryEnum.Application)]
        SyncSettings = 44,
        [TranslationKey("CxdfExportTreeContract_Licence")]
        [ImportCategory(AdminCategoryEnum.Application)]
        Licence = 45,
        /// <summary>
        /// From here to the end no member has a translation key or an ImportCategory.
        /// </summary>
        ADCredentialType = 46,
        ADServers = 47,
        ActiveDirectorySettings = 48,
        AlarmKeyword = 49,
        /// <summary>
        /// Follows AlarmKeyword at 49, leaving 50 unused.
        /// </summary>
        Alarms = 51,
        ArcGisSettings = 52,
        ArcgisBrowserStyles = 53,
        AvlCommon = 54,
        CommunicationDeviceIdentification = 55,
        CommunicationDevices = 56,
        CommunicationMethods = 57,
        CustomObjectCategoriesAndTypes = 58,
        DataAdministrator = 59,
        DbCategory = 60,
        EmergencyLocation = 61,
        EquipmentStatus = 62,
        LandmarkObjectTypesAndCategories = 63,
        LandmarkResources = 64,
        LocationBookmarks = 65,
        MedicFacilities = 66,
        PredefinedOrganogram = 67,
        ReportableEvents = 68,
        RequiredDbCategory = 69,
        ResourcePositionHistories = 70,
        ResourcesTruckGroups = 71,
        ResourcesTrucks = 72,
        StorageLocations = 73,
        TemplateMissions = 74,
        UserAndRole = 75,
        UserRedesigned = 76
    }
}
