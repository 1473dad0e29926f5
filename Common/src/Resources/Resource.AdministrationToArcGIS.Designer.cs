namespace Common.Resources {
    
    
    public partial class Resource {
        
        public static string Administration_Dictionaries_MissionDetails {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_MissionDetails", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_MissionPriority {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_MissionPriority", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_Organogram {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_Organogram", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_PredefinedMessages {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_PredefinedMessages", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_PredefinedMonitoringID {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_PredefinedMonitoringID", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_RadioChannels {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_RadioChannels", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_SpecialEquipment {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_SpecialEquipment", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_VictimDiagnoseHints {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_VictimDiagnoseHints", resourceCulture);
            }
        }
        
        public static string Administration_Dictionaries_VictimObservationsHints {
            get {
                return ResourceManager.GetString("Administration_Dictionaries_VictimObservationsHints", resourceCulture);
            }
        }
        
        public static string Administration_LandmarkObject {
            get {
                return ResourceManager.GetString("Administration_LandmarkObject", resourceCulture);
            }
        }
        
        public static string Administration_ObjectManagement_Category {
            get {
                return ResourceManager.GetString("Administration_ObjectManagement_Category", resourceCulture);
            }
        }
        
        public static string Administration_ObjectManagement_PredefinedTasks {
            get {
                return ResourceManager.GetString("Administration_ObjectManagement_PredefinedTasks", resourceCulture);
            }
        }
        
        public static string Administration_ObjectManagement_Settings {
            get {
                return ResourceManager.GetString("Administration_ObjectManagement_Settings", resourceCulture);
            }
        }
        
        public static string Administration_ObjectManagement_Types {
            get {
                return ResourceManager.GetString("Administration_ObjectManagement_Types", resourceCulture);
            }
        }
        
        public static string Administration_Reports {
            get {
                return ResourceManager.GetString("Administration_Reports", resourceCulture);
            }
        }
        
        public static string Administration_ResourceHistory_DownsampleTolerance {
            get {
                return ResourceManager.GetString("Administration_ResourceHistory_DownsampleTolerance", resourceCulture);
            }
        }
        
        public static string Administration_ResourceHistory_MaximumQueryRange {
            get {
                return ResourceManager.GetString("Administration_ResourceHistory_MaximumQueryRange", resourceCulture);
            }
        }
        
        public static string Administration_ResourceHistory_MinimumDistance {
            get {
                return ResourceManager.GetString("Administration_ResourceHistory_MinimumDistance", resourceCulture);
            }
        }
        
        public static string Administration_ResourceHistory_MinimumInterval {
            get {
                return ResourceManager.GetString("Administration_ResourceHistory_MinimumInterval", resourceCulture);
            }
        }
        
        public static string Administration_Resources {
            get {
                return ResourceManager.GetString("Administration_Resources", resourceCulture);
            }
        }
        
        public static string Administration_Resources_FMS_Color {
            get {
                return ResourceManager.GetString("Administration_Resources_FMS_Color", resourceCulture);
            }
        }
        
        public static string Administration_Resources_Groups {
            get {
                return ResourceManager.GetString("Administration_Resources_Groups", resourceCulture);
            }
        }
        
        public static string Administration_Resources_Personnel {
            get {
                return ResourceManager.GetString("Administration_Resources_Personnel", resourceCulture);
            }
        }
        
        public static string Administration_Resources_PredefinedGroups {
            get {
                return ResourceManager.GetString("Administration_Resources_PredefinedGroups", resourceCulture);
            }
        }
        
        public static string Administration_Resources_Resource_Group_Name_Hints {
            get {
                return ResourceManager.GetString("Administration_Resources_Resource_Group_Name_Hints", resourceCulture);
            }
        }
        
        public static string Administration_Resources_Stations {
            get {
                return ResourceManager.GetString("Administration_Resources_Stations", resourceCulture);
            }
        }
        
        public static string Administration_Resources_Symbols {
            get {
                return ResourceManager.GetString("Administration_Resources_Symbols", resourceCulture);
            }
        }
        
        public static string Administration_Resources_TypesOfResource {
            get {
                return ResourceManager.GetString("Administration_Resources_TypesOfResource", resourceCulture);
            }
        }
        
        public static string Administration_Resources_ViewsOfResource {
            get {
                return ResourceManager.GetString("Administration_Resources_ViewsOfResource", resourceCulture);
            }
        }
        
        public static string Administration_Sites_SiteAdmins {
            get {
                return ResourceManager.GetString("Administration_Sites_SiteAdmins", resourceCulture);
            }
        }
        
        public static string Administration_Sites_Sites {
            get {
                return ResourceManager.GetString("Administration_Sites_Sites", resourceCulture);
            }
        }
        
        public static string Administration_SiteSettings_SendOrganogramResourceMessagesViaEmail {
            get {
                return ResourceManager.GetString("Administration_SiteSettings_SendOrganogramResourceMessagesViaEmail", resourceCulture);
            }
        }
        
        public static string ADMINISTRATION_SYMBOL_BUILDER {
            get {
                return ResourceManager.GetString("ADMINISTRATION_SYMBOL_BUILDER", resourceCulture);
            }
        }
        
        public static string Administration_System {
            get {
                return ResourceManager.GetString("Administration_System", resourceCulture);
            }
        }
        
        public static string Administration_System_Active_Directory {
            get {
                return ResourceManager.GetString("Administration_System_Active_Directory", resourceCulture);
            }
        }
        
        public static string Administration_System_BackupDatabase {
            get {
                return ResourceManager.GetString("Administration_System_BackupDatabase", resourceCulture);
            }
        }
        
        public static string Administration_System_ConnectionLimit {
            get {
                return ResourceManager.GetString("Administration_System_ConnectionLimit", resourceCulture);
            }
        }
        
        public static string Administration_System_DataLake {
            get {
                return ResourceManager.GetString("Administration_System_DataLake", resourceCulture);
            }
        }
        
        public static string Administration_System_EMail {
            get {
                return ResourceManager.GetString("Administration_System_EMail", resourceCulture);
            }
        }
        
        public static string Administration_System_Export {
            get {
                return ResourceManager.GetString("Administration_System_Export", resourceCulture);
            }
        }
        
        public static string Administration_System_ExternalIdentityProvider {
            get {
                return ResourceManager.GetString("Administration_System_ExternalIdentityProvider", resourceCulture);
            }
        }
        
        public static string Administration_System_GoogleAccount {
            get {
                return ResourceManager.GetString("Administration_System_GoogleAccount", resourceCulture);
            }
        }
        
        public static string Administration_System_Import {
            get {
                return ResourceManager.GetString("Administration_System_Import", resourceCulture);
            }
        }
        
        public static string Administration_System_LardisSettings {
            get {
                return ResourceManager.GetString("Administration_System_LardisSettings", resourceCulture);
            }
        }
        
        public static string Administration_System_LicenseActivation {
            get {
                return ResourceManager.GetString("Administration_System_LicenseActivation", resourceCulture);
            }
        }
        
        public static string Administration_System_Logs {
            get {
                return ResourceManager.GetString("Administration_System_Logs", resourceCulture);
            }
        }
        
        public static string Administration_System_Other {
            get {
                return ResourceManager.GetString("Administration_System_Other", resourceCulture);
            }
        }
        
        public static string Administration_System_Proxy {
            get {
                return ResourceManager.GetString("Administration_System_Proxy", resourceCulture);
            }
        }
        
        public static string Administration_System_Reports {
            get {
                return ResourceManager.GetString("Administration_System_Reports", resourceCulture);
            }
        }
        
        public static string Administration_System_RestoreDatabase {
            get {
                return ResourceManager.GetString("Administration_System_RestoreDatabase", resourceCulture);
            }
        }
        
        public static string Administration_System_Synchronization {
            get {
                return ResourceManager.GetString("Administration_System_Synchronization", resourceCulture);
            }
        }
        
        public static string Administration_System_SynchronizationClients {
            get {
                return ResourceManager.GetString("Administration_System_SynchronizationClients", resourceCulture);
            }
        }
        
        public static string Administration_System_SynchronizationState {
            get {
                return ResourceManager.GetString("Administration_System_SynchronizationState", resourceCulture);
            }
        }
        
        public static string Administration_System_SystemMonitor {
            get {
                return ResourceManager.GetString("Administration_System_SystemMonitor", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ActiveDirectoryDomainName {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ActiveDirectoryDomainName", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ActiveDirectoryGroupPath {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ActiveDirectoryGroupPath", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ActiveDirectoryGroupPathTooltipText {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ActiveDirectoryGroupPathTooltipText", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_AddMapToCreatedMission {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_AddMapToCreatedMission", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_AutoGeneratedMapName {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_AutoGeneratedMapName", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_AutoGeneratedMapNameMaxLength {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_AutoGeneratedMapNameMaxLength", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_AutomaticArchivingDisabled {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_AutomaticArchivingDisabled", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_BraneMexLivePassword {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_BraneMexLivePassword", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_BraneMexLiveTubAnalysisUrl {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_BraneMexLiveTubAnalysisUrl", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_BraneMexLiveUrl {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_BraneMexLiveUrl", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_BraneMexLiveUser {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_BraneMexLiveUser", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_BraneMexLiveVideoProcessorUrl {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_BraneMexLiveVideoProcessorUrl", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_DeleteLockedMissionsDays {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_DeleteLockedMissionsDays", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_DeleteLockedMissionsDaysPositiveInteger {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_DeleteLockedMissionsDaysPositiveInteger", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_DeleteNonOpenedElsMissionsEnabled {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_DeleteNonOpenedElsMissionsEnabled", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_DisableCommentsWhenAddingMessage {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_DisableCommentsWhenAddingMessage", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ElsCleanerBasedOnTimeEnabled {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ElsCleanerBasedOnTimeEnabled", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ElsCleanerDeleteAfterTimeInHours {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ElsCleanerDeleteAfterTimeInHours", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ElsCleanerDeleteAfterTimeInHoursPositiveInteger {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ElsCleanerDeleteAfterTimeInHoursPositiveInteger", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ElsCleanerElsMissionsLimit {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ElsCleanerElsMissionsLimit", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ElsCleanerExecutionIntervalInMilliseconds {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ElsCleanerExecutionIntervalInMilliseconds", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ElsCleanerMaxNumberOfEntriesThatCanBeDeleted {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ElsCleanerMaxNumberOfEntriesThatCanBeDeleted", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ElsCleanerMissionsLimit {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ElsCleanerMissionsLimit", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_EnableVirusScan {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_EnableVirusScan", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_FilterELSMissionsByDepartment {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_FilterELSMissionsByDepartment", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_HistoryWarning {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_HistoryWarning", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_HistoryWarningContent {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_HistoryWarningContent", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_IsDeleteLockedMissionsEnabled {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_IsDeleteLockedMissionsEnabled", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MapHistoryResource {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MapHistoryResource", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MaxInvalidLoginAttempts {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MaxInvalidLoginAttempts", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MaxInvalidLoginAttemptsLimit {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MaxInvalidLoginAttemptsLimit", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MissionDeletionBtnManual {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MissionDeletionBtnManual", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MissionDeletionDeleteAfterTimeInDays {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MissionDeletionDeleteAfterTimeInDays", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MissionDeletionDeleteAfterTimeInHours {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MissionDeletionDeleteAfterTimeInHours", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MissionDeletionDeleteAfterTimeInHoursPositiveInteger_ {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MissionDeletionDeleteAfterTimeInHoursPositiveInteger ", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MissionDeletionDisabled {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MissionDeletionDisabled", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_MissionDeletionEnabled {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_MissionDeletionEnabled", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_OpenLastMissionSetting {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_OpenLastMissionSetting", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_SaveFail {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_SaveFail", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_SaveSuccess {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_SaveSuccess", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ServerCacheClear {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ServerCacheClear", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_SetDefaultOrganogram {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_SetDefaultOrganogram", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_SetIxradexLVSMode {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_SetIxradexLVSMode", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_ShowOnlyOwnDepartmentUnits {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_ShowOnlyOwnDepartmentUnits", resourceCulture);
            }
        }
        
        public static string Administration_SystemSettings_StartInFullScreen {
            get {
                return ResourceManager.GetString("Administration_SystemSettings_StartInFullScreen", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap {
            get {
                return ResourceManager.GetString("Administration_TacticalMap", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_ArcGISAccount {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_ArcGISAccount", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_Basemap {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_Basemap", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_CrisisAlarmTranslation {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_CrisisAlarmTranslation", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_Basemap {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_Basemap", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_Center {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_Center", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_Center_Latitude {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_Center_Latitude", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_Center_Longitude {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_Center_Longitude", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_Center_Zoom {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_Center_Zoom", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_Change {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_Change", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_CommandXSettings {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_CommandXSettings", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_CommandXSettings_DefaultStartPoint {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_CommandXSettings_DefaultStartPoint", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_Error {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_Error", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_GeneralSettings {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_GeneralSettings", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_PortalSettings {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_PortalSettings", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_PortalSettings_UseAnonymousDefaults {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_PortalSettings_UseAnonymousDefaults", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_DefaultMaps_PortalSettings_UsePortalDefaults {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_DefaultMaps_PortalSettings_UsePortalDefaults", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_Folders {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_Folders", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_GridLayer {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_GridLayer", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_Hydrants {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_Hydrants", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_LayerGroups {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_LayerGroups", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_Layers {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_Layers", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_MapTemplates {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_MapTemplates", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_OnMaps {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_OnMaps", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_OpenStreetMap {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_OpenStreetMap", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_Telematics {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_Telematics", resourceCulture);
            }
        }
        
        public static string Administration_TacticalMap_UseAsPredefinedLocation {
            get {
                return ResourceManager.GetString("Administration_TacticalMap_UseAsPredefinedLocation", resourceCulture);
            }
        }
        
        public static string ADMINISTRATION_USER_LOCALUSERS {
            get {
                return ResourceManager.GetString("ADMINISTRATION_USER_LOCALUSERS", resourceCulture);
            }
        }
        
        public static string Administration_Users {
            get {
                return ResourceManager.GetString("Administration_Users", resourceCulture);
            }
        }
        
        public static string Administration_Users_ActiveDirectory_UserTypes {
            get {
                return ResourceManager.GetString("Administration_Users_ActiveDirectory_UserTypes", resourceCulture);
            }
        }
        
        public static string Administration_Users_ActiveUsers {
            get {
                return ResourceManager.GetString("Administration_Users_ActiveUsers", resourceCulture);
            }
        }
        
        public static string Administration_Users_DepartmentsStations {
            get {
                return ResourceManager.GetString("Administration_Users_DepartmentsStations", resourceCulture);
            }
        }
        
        public static string Administration_Users_MobileDevices {
            get {
                return ResourceManager.GetString("Administration_Users_MobileDevices", resourceCulture);
            }
        }
        
        public static string Administration_Users_ReceiversGroups {
            get {
                return ResourceManager.GetString("Administration_Users_ReceiversGroups", resourceCulture);
            }
        }
        
        public static string Administration_Users_Roles {
            get {
                return ResourceManager.GetString("Administration_Users_Roles", resourceCulture);
            }
        }
        
        public static string Administration_Users_Users {
            get {
                return ResourceManager.GetString("Administration_Users_Users", resourceCulture);
            }
        }
        
        public static string Administration_Victims {
            get {
                return ResourceManager.GetString("Administration_Victims", resourceCulture);
            }
        }
        
        public static string Administration_Victims_Diagnosis {
            get {
                return ResourceManager.GetString("Administration_Victims_Diagnosis", resourceCulture);
            }
        }
        
        public static string Administration_Victims_Hospitals {
            get {
                return ResourceManager.GetString("Administration_Victims_Hospitals", resourceCulture);
            }
        }
        
        public static string Administration_Victims_Observations {
            get {
                return ResourceManager.GetString("Administration_Victims_Observations", resourceCulture);
            }
        }
        
        public static string Administration_Victims_VictimTriageLocations {
            get {
                return ResourceManager.GetString("Administration_Victims_VictimTriageLocations", resourceCulture);
            }
        }
        
        public static string AdministratorUserSubtype_DataAdministrator {
            get {
                return ResourceManager.GetString("AdministratorUserSubtype_DataAdministrator", resourceCulture);
            }
        }
        
        public static string AdministratorUserSubtype_SynchronizationAdministrator {
            get {
                return ResourceManager.GetString("AdministratorUserSubtype_SynchronizationAdministrator", resourceCulture);
            }
        }
        
        public static string AdministratorUserSubtype_SystemAdministrator {
            get {
                return ResourceManager.GetString("AdministratorUserSubtype_SystemAdministrator", resourceCulture);
            }
        }
        
        public static string AdministratorUserSubtype_UserAndRightsAdministrator {
            get {
                return ResourceManager.GetString("AdministratorUserSubtype_UserAndRightsAdministrator", resourceCulture);
            }
        }
        
        public static string AdministratorUserSubtype_UserOnlyAdministrator {
            get {
                return ResourceManager.GetString("AdministratorUserSubtype_UserOnlyAdministrator", resourceCulture);
            }
        }
        
        public static string Agent_Status_Error {
            get {
                return ResourceManager.GetString("Agent_Status_Error", resourceCulture);
            }
        }
        
        public static string Agent_Status_Ok {
            get {
                return ResourceManager.GetString("Agent_Status_Ok", resourceCulture);
            }
        }
        
        public static string Agent_Status_Ok_Unknown {
            get {
                return ResourceManager.GetString("Agent_Status_Ok_Unknown", resourceCulture);
            }
        }
        
        public static string Agent_Status_Stopped {
            get {
                return ResourceManager.GetString("Agent_Status_Stopped", resourceCulture);
            }
        }
        
        public static string Agent_Status_StoppedBecauseOfLicense {
            get {
                return ResourceManager.GetString("Agent_Status_StoppedBecauseOfLicense", resourceCulture);
            }
        }
        
        public static string Agent_Status_Warning {
            get {
                return ResourceManager.GetString("Agent_Status_Warning", resourceCulture);
            }
        }
        
        public static string AlarmDetails_Add_Title {
            get {
                return ResourceManager.GetString("AlarmDetails_Add_Title", resourceCulture);
            }
        }
        
        public static string AlarmDetails_Edit_Title {
            get {
                return ResourceManager.GetString("AlarmDetails_Edit_Title", resourceCulture);
            }
        }
        
        public static string AlarmDetails_Name {
            get {
                return ResourceManager.GetString("AlarmDetails_Name", resourceCulture);
            }
        }
        
        public static string AlarmKeyword_NameAndKeyword_AlreadyExistsInfo {
            get {
                return ResourceManager.GetString("AlarmKeyword_NameAndKeyword_AlreadyExistsInfo", resourceCulture);
            }
        }
        
        public static string AlarmKeyword_NameAndKeyword_ShouldBeUnique {
            get {
                return ResourceManager.GetString("AlarmKeyword_NameAndKeyword_ShouldBeUnique", resourceCulture);
            }
        }
        
        public static string AlarmKeywordForm_AlarmKeywordAdded {
            get {
                return ResourceManager.GetString("AlarmKeywordForm_AlarmKeywordAdded", resourceCulture);
            }
        }
        
        public static string AlarmKeywordForm_AlarmKeywordEdited {
            get {
                return ResourceManager.GetString("AlarmKeywordForm_AlarmKeywordEdited", resourceCulture);
            }
        }
        
        public static string AlarmKeywordFormView_ImportAsRegularMissionLabel {
            get {
                return ResourceManager.GetString("AlarmKeywordFormView_ImportAsRegularMissionLabel", resourceCulture);
            }
        }
        
        public static string AlarmKeywordFormView_IsLifeInDangerLabel {
            get {
                return ResourceManager.GetString("AlarmKeywordFormView_IsLifeInDangerLabel", resourceCulture);
            }
        }
        
        public static string AlarmKeywordFormView_KeywordLabel {
            get {
                return ResourceManager.GetString("AlarmKeywordFormView_KeywordLabel", resourceCulture);
            }
        }
        
        public static string AlarmKeywordFormView_MissionTypeLabel {
            get {
                return ResourceManager.GetString("AlarmKeywordFormView_MissionTypeLabel", resourceCulture);
            }
        }
        
        public static string AlarmKeywordFormView_NameLabel {
            get {
                return ResourceManager.GetString("AlarmKeywordFormView_NameLabel", resourceCulture);
            }
        }
        
        public static string AlarmKeywordFormView_ShowInELSLabel {
            get {
                return ResourceManager.GetString("AlarmKeywordFormView_ShowInELSLabel", resourceCulture);
            }
        }
        
        public static string AlarmKeywordsDialog_Add_Title {
            get {
                return ResourceManager.GetString("AlarmKeywordsDialog_Add_Title", resourceCulture);
            }
        }
        
        public static string AlarmKeywordsDialog_Edit_Title {
            get {
                return ResourceManager.GetString("AlarmKeywordsDialog_Edit_Title", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AppStatusBar_MultiMission {
            get {
                return ResourceManager.GetString("AppStatusBar_MultiMission", resourceCulture);
            }
        }
        
        public static string AppStatusBar_VersionBuild {
            get {
                return ResourceManager.GetString("AppStatusBar_VersionBuild", resourceCulture);
            }
        }
        
        public static string ArcGIS_Authentication_Fail {
            get {
                return ResourceManager.GetString("ArcGIS_Authentication_Fail", resourceCulture);
            }
        }
        
        public static string ArcGIS_Authentication_Fail_WillTryAnonymous {
            get {
                return ResourceManager.GetString("ArcGIS_Authentication_Fail_WillTryAnonymous", resourceCulture);
            }
        }
        
        public static string ArcGIS_Authentication_Succes {
            get {
                return ResourceManager.GetString("ArcGIS_Authentication_Succes", resourceCulture);
            }
        }
    }
}
