namespace Common.Resources {
    
    
    public partial class Resource {
        
        public static string Report_MainReport_Empty {
            get {
                return ResourceManager.GetString("Report_MainReport_Empty", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Enforcement {
            get {
                return ResourceManager.GetString("Report_MainReport_Enforcement", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Enforcement_CommunicationPlan {
            get {
                return ResourceManager.GetString("Report_MainReport_Enforcement_CommunicationPlan", resourceCulture);
            }
        }
        
        public static string Report_MainReport_LandmarkObjectCard {
            get {
                return ResourceManager.GetString("Report_MainReport_LandmarkObjectCard", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Message {
            get {
                return ResourceManager.GetString("Report_MainReport_Message", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Message_4Fach_Vordruck_A5 {
            get {
                return ResourceManager.GetString("Report_MainReport_Message_4Fach_Vordruck_A5", resourceCulture);
            }
        }
        
        public static string Report_MainReport_MessageHistory {
            get {
                return ResourceManager.GetString("Report_MainReport_MessageHistory", resourceCulture);
            }
        }
        
        public static string Report_MainReport_MessageList {
            get {
                return ResourceManager.GetString("Report_MainReport_MessageList", resourceCulture);
            }
        }
        
        public static string Report_MainReport_MessageOverview {
            get {
                return ResourceManager.GetString("Report_MainReport_MessageOverview", resourceCulture);
            }
        }
        
        public static string Report_MainReport_MultiMissionOverview {
            get {
                return ResourceManager.GetString("Report_MainReport_MultiMissionOverview", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Organogram {
            get {
                return ResourceManager.GetString("Report_MainReport_Organogram", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Overview {
            get {
                return ResourceManager.GetString("Report_MainReport_Overview", resourceCulture);
            }
        }
        
        public static string Report_MainReport_ResourceFMSStatus {
            get {
                return ResourceManager.GetString("Report_MainReport_ResourceFMSStatus", resourceCulture);
            }
        }
        
        public static string Report_MainReport_ResourceManagement {
            get {
                return ResourceManager.GetString("Report_MainReport_ResourceManagement", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Victim {
            get {
                return ResourceManager.GetString("Report_MainReport_Victim", resourceCulture);
            }
        }
        
        public static string Report_MainReport_VictimDetails {
            get {
                return ResourceManager.GetString("Report_MainReport_VictimDetails", resourceCulture);
            }
        }
        
        public static string Report_Name {
            get {
                return ResourceManager.GetString("Report_Name", resourceCulture);
            }
        }
        
        public static string Report_NameLabel {
            get {
                return ResourceManager.GetString("Report_NameLabel", resourceCulture);
            }
        }
        
        public static string ReportDialog_Add_Title {
            get {
                return ResourceManager.GetString("ReportDialog_Add_Title", resourceCulture);
            }
        }
        
        public static string ReportDialog_Edit_Title {
            get {
                return ResourceManager.GetString("ReportDialog_Edit_Title", resourceCulture);
            }
        }
        
        public static string ReportForm_AddressLine2 {
            get {
                return ResourceManager.GetString("ReportForm_AddressLine2", resourceCulture);
            }
        }
        
        public static string ReportForm_ChangeLogo {
            get {
                return ResourceManager.GetString("ReportForm_ChangeLogo", resourceCulture);
            }
        }
        
        public static string ReportForm_City {
            get {
                return ResourceManager.GetString("ReportForm_City", resourceCulture);
            }
        }
        
        public static string ReportForm_Country {
            get {
                return ResourceManager.GetString("ReportForm_Country", resourceCulture);
            }
        }
        
        public static string ReportForm_Footer {
            get {
                return ResourceManager.GetString("ReportForm_Footer", resourceCulture);
            }
        }
        
        public static string ReportForm_Header {
            get {
                return ResourceManager.GetString("ReportForm_Header", resourceCulture);
            }
        }
        
        public static string ReportForm_Organization {
            get {
                return ResourceManager.GetString("ReportForm_Organization", resourceCulture);
            }
        }
        
        public static string ReportForm_PostalCode {
            get {
                return ResourceManager.GetString("ReportForm_PostalCode", resourceCulture);
            }
        }
        
        public static string ReportForm_RestoreDefaultLogo {
            get {
                return ResourceManager.GetString("ReportForm_RestoreDefaultLogo", resourceCulture);
            }
        }
        
        public static string ReportForm_Settings {
            get {
                return ResourceManager.GetString("ReportForm_Settings", resourceCulture);
            }
        }
        
        public static string ReportForm_State {
            get {
                return ResourceManager.GetString("ReportForm_State", resourceCulture);
            }
        }
        
        public static string ReportForm_Street {
            get {
                return ResourceManager.GetString("ReportForm_Street", resourceCulture);
            }
        }
        
        public static string RequiredAttributeValidationError {
            get {
                return ResourceManager.GetString("RequiredAttributeValidationError", resourceCulture);
            }
        }
        
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        public static string ResetMissionTimeSuccess {
            get {
                return ResourceManager.GetString("ResetMissionTimeSuccess", resourceCulture);
            }
        }
        
        public static string ReskriverDialog_Cancel {
            get {
                return ResourceManager.GetString("ReskriverDialog_Cancel", resourceCulture);
            }
        }
        
        public static string ReskriverDialog_PressReport {
            get {
                return ResourceManager.GetString("ReskriverDialog_PressReport", resourceCulture);
            }
        }
        
        public static string ReskriverDialog_StatusReport {
            get {
                return ResourceManager.GetString("ReskriverDialog_StatusReport", resourceCulture);
            }
        }
        
        public static string Resource_Abbreviation {
            get {
                return ResourceManager.GetString("Resource_Abbreviation", resourceCulture);
            }
        }
        
        public static string Resource_Add_Accept {
            get {
                return ResourceManager.GetString("Resource_Add_Accept", resourceCulture);
            }
        }
        
        public static string Resource_Add_Add {
            get {
                return ResourceManager.GetString("Resource_Add_Add", resourceCulture);
            }
        }
        
        public static string Resource_Add_AddPreconfigured {
            get {
                return ResourceManager.GetString("Resource_Add_AddPreconfigured", resourceCulture);
            }
        }
        
        public static string Resource_Add_AddResource {
            get {
                return ResourceManager.GetString("Resource_Add_AddResource", resourceCulture);
            }
        }
        
        public static string Resource_Add_AddResources {
            get {
                return ResourceManager.GetString("Resource_Add_AddResources", resourceCulture);
            }
        }
        
        public static string Resource_Add_Cancel {
            get {
                return ResourceManager.GetString("Resource_Add_Cancel", resourceCulture);
            }
        }
        
        public static string Resource_Add_CannotAddResourcesInGroupMode {
            get {
                return ResourceManager.GetString("Resource_Add_CannotAddResourcesInGroupMode", resourceCulture);
            }
        }
        
        public static string Resource_Add_Channel {
            get {
                return ResourceManager.GetString("Resource_Add_Channel", resourceCulture);
            }
        }
        
        public static string Resource_Add_District {
            get {
                return ResourceManager.GetString("Resource_Add_District", resourceCulture);
            }
        }
        
        public static string Resource_Add_DuplicatedId {
            get {
                return ResourceManager.GetString("Resource_Add_DuplicatedId", resourceCulture);
            }
        }
        
        public static string Resource_Add_DuplicatedIdContent {
            get {
                return ResourceManager.GetString("Resource_Add_DuplicatedIdContent", resourceCulture);
            }
        }
        
        public static string Resource_Add_DuplicatedMonitoringId_ValidationMessage {
            get {
                return ResourceManager.GetString("Resource_Add_DuplicatedMonitoringId_ValidationMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_DuplicatedNamesDialog {
            get {
                return ResourceManager.GetString("Resource_Add_DuplicatedNamesDialog", resourceCulture);
            }
        }
        
        public static string Resource_Add_DuplicatedNamesDialogMessage {
            get {
                return ResourceManager.GetString("Resource_Add_DuplicatedNamesDialogMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_Email {
            get {
                return ResourceManager.GetString("Resource_Add_Email", resourceCulture);
            }
        }
        
        public static string Resource_Add_ExistingMissionResources {
            get {
                return ResourceManager.GetString("Resource_Add_ExistingMissionResources", resourceCulture);
            }
        }
        
        public static string Resource_Add_FMS {
            get {
                return ResourceManager.GetString("Resource_Add_FMS", resourceCulture);
            }
        }
        
        public static string Resource_Add_GoBackConfirmationDialogMessage {
            get {
                return ResourceManager.GetString("Resource_Add_GoBackConfirmationDialogMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_GoBackConfirmationDialogTitle {
            get {
                return ResourceManager.GetString("Resource_Add_GoBackConfirmationDialogTitle", resourceCulture);
            }
        }
        
        public static string Resource_Add_Group_AddAsSingleDialogMessage {
            get {
                return ResourceManager.GetString("Resource_Add_Group_AddAsSingleDialogMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_Group_AddAsSingleDialogTitle {
            get {
                return ResourceManager.GetString("Resource_Add_Group_AddAsSingleDialogTitle", resourceCulture);
            }
        }
        
        public static string Resource_Add_Group_Empty_ResourceAlreadyInMissionDialogMessage {
            get {
                return ResourceManager.GetString("Resource_Add_Group_Empty_ResourceAlreadyInMissionDialogMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_Group_Empty_ResourceAlreadyInMissionDialogTitle {
            get {
                return ResourceManager.GetString("Resource_Add_Group_Empty_ResourceAlreadyInMissionDialogTitle", resourceCulture);
            }
        }
        
        public static string Resource_Add_Group_EmptyDialogMessage {
            get {
                return ResourceManager.GetString("Resource_Add_Group_EmptyDialogMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_Group_EmptyDialogTitle {
            get {
                return ResourceManager.GetString("Resource_Add_Group_EmptyDialogTitle", resourceCulture);
            }
        }
        
        public static string Resource_Add_GroupValidationMessage {
            get {
                return ResourceManager.GetString("Resource_Add_GroupValidationMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_Information {
            get {
                return ResourceManager.GetString("Resource_Add_Information", resourceCulture);
            }
        }
        
        public static string Resource_Add_MissionStatusLabel {
            get {
                return ResourceManager.GetString("Resource_Add_MissionStatusLabel", resourceCulture);
            }
        }
        
        public static string Resource_Add_Mobile {
            get {
                return ResourceManager.GetString("Resource_Add_Mobile", resourceCulture);
            }
        }
        
        public static string Resource_Add_Name {
            get {
                return ResourceManager.GetString("Resource_Add_Name", resourceCulture);
            }
        }
        
        public static string Resource_Add_NewGroup {
            get {
                return ResourceManager.GetString("Resource_Add_NewGroup", resourceCulture);
            }
        }
        
        public static string Resource_Add_NewResource {
            get {
                return ResourceManager.GetString("Resource_Add_NewResource", resourceCulture);
            }
        }
        
        public static string Resource_Add_NewResources {
            get {
                return ResourceManager.GetString("Resource_Add_NewResources", resourceCulture);
            }
        }
        
        public static string Resource_Add_OPTA {
            get {
                return ResourceManager.GetString("Resource_Add_OPTA", resourceCulture);
            }
        }
        
        public static string Resource_Add_OwnDepartmentResources {
            get {
                return ResourceManager.GetString("Resource_Add_OwnDepartmentResources", resourceCulture);
            }
        }
        
        public static string Resource_Add_OwnResources {
            get {
                return ResourceManager.GetString("Resource_Add_OwnResources", resourceCulture);
            }
        }
        
        public static string Resource_Add_Phone {
            get {
                return ResourceManager.GetString("Resource_Add_Phone", resourceCulture);
            }
        }
        
        public static string Resource_Add_PreconfiguredResources {
            get {
                return ResourceManager.GetString("Resource_Add_PreconfiguredResources", resourceCulture);
            }
        }
        
        public static string Resource_Add_PreparedResourcesLabel {
            get {
                return ResourceManager.GetString("Resource_Add_PreparedResourcesLabel", resourceCulture);
            }
        }
        
        public static string Resource_Add_RadioCall {
            get {
                return ResourceManager.GetString("Resource_Add_RadioCall", resourceCulture);
            }
        }
        
        public static string Resource_Add_Remove {
            get {
                return ResourceManager.GetString("Resource_Add_Remove", resourceCulture);
            }
        }
        
        public static string Resource_Add_RemovePreconfigured {
            get {
                return ResourceManager.GetString("Resource_Add_RemovePreconfigured", resourceCulture);
            }
        }
        
        public static string Resource_Add_RemovePreconfigured_Duplicate_1_ {
            get {
                return ResourceManager.GetString("Resource_Add_RemovePreconfigured_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string Resource_Add_RemoveResource {
            get {
                return ResourceManager.GetString("Resource_Add_RemoveResource", resourceCulture);
            }
        }
        
        public static string Resource_Add_ResourceUsedInOtherMission {
            get {
                return ResourceManager.GetString("Resource_Add_ResourceUsedInOtherMission", resourceCulture);
            }
        }
        
        public static string Resource_Add_ResourceUsedInOtherMissionTitle {
            get {
                return ResourceManager.GetString("Resource_Add_ResourceUsedInOtherMissionTitle", resourceCulture);
            }
        }
        
        public static string Resource_Add_ShowAll {
            get {
                return ResourceManager.GetString("Resource_Add_ShowAll", resourceCulture);
            }
        }
        
        public static string Resource_Add_ShowAvailable {
            get {
                return ResourceManager.GetString("Resource_Add_ShowAvailable", resourceCulture);
            }
        }
        
        public static string Resource_Add_ShowGroupTemplates {
            get {
                return ResourceManager.GetString("Resource_Add_ShowGroupTemplates", resourceCulture);
            }
        }
        
        public static string Resource_Add_ShowResources {
            get {
                return ResourceManager.GetString("Resource_Add_ShowResources", resourceCulture);
            }
        }
        
        public static string Resource_Add_SomeResourceUsedInOtherMission {
            get {
                return ResourceManager.GetString("Resource_Add_SomeResourceUsedInOtherMission", resourceCulture);
            }
        }
        
        public static string Resource_Add_Status {
            get {
                return ResourceManager.GetString("Resource_Add_Status", resourceCulture);
            }
        }
        
        public static string Resource_Add_TakeOver {
            get {
                return ResourceManager.GetString("Resource_Add_TakeOver", resourceCulture);
            }
        }
        
        public static string Resource_Add_TakeOver_ForMission {
            get {
                return ResourceManager.GetString("Resource_Add_TakeOver_ForMission", resourceCulture);
            }
        }
        
        public static string Resource_Add_Type {
            get {
                return ResourceManager.GetString("Resource_Add_Type", resourceCulture);
            }
        }
        
        public static string Resource_Add_ValidationMessage {
            get {
                return ResourceManager.GetString("Resource_Add_ValidationMessage", resourceCulture);
            }
        }
        
        public static string Resource_Add_WorkingStatusLabel {
            get {
                return ResourceManager.GetString("Resource_Add_WorkingStatusLabel", resourceCulture);
            }
        }
        
        public static string Resource_Already_Assigned {
            get {
                return ResourceManager.GetString("Resource_Already_Assigned", resourceCulture);
            }
        }
        
        public static string Resource_Available {
            get {
                return ResourceManager.GetString("Resource_Available", resourceCulture);
            }
        }
        
        public static string Resource_AwareMapping {
            get {
                return ResourceManager.GetString("Resource_AwareMapping", resourceCulture);
            }
        }
        
        public static string Resource_AwareMapping_InUse {
            get {
                return ResourceManager.GetString("Resource_AwareMapping_InUse", resourceCulture);
            }
        }
        
        public static string Resource_CannotDelete_DueToExistInTemplateGroups {
            get {
                return ResourceManager.GetString("Resource_CannotDelete_DueToExistInTemplateGroups", resourceCulture);
            }
        }
        
        public static string Resource_Crew_Label {
            get {
                return ResourceManager.GetString("Resource_Crew_Label", resourceCulture);
            }
        }
        
        public static string Resource_CurrentCrewLabel {
            get {
                return ResourceManager.GetString("Resource_CurrentCrewLabel", resourceCulture);
            }
        }
        
        public static string Resource_DepartmentStation {
            get {
                return ResourceManager.GetString("Resource_DepartmentStation", resourceCulture);
            }
        }
        
        public static string Resource_Doctor {
            get {
                return ResourceManager.GetString("Resource_Doctor", resourceCulture);
            }
        }
        
        public static string Resource_Edit_DuplicatedNamesDialogMessage {
            get {
                return ResourceManager.GetString("Resource_Edit_DuplicatedNamesDialogMessage", resourceCulture);
            }
        }
        
        public static string Resource_EditResource {
            get {
                return ResourceManager.GetString("Resource_EditResource", resourceCulture);
            }
        }
        
        public static string Resource_Email {
            get {
                return ResourceManager.GetString("Resource_Email", resourceCulture);
            }
        }
        
        public static string Resource_ExternalId {
            get {
                return ResourceManager.GetString("Resource_ExternalId", resourceCulture);
            }
        }
        
        public static string Resource_ExternalIdAlreadyExists {
            get {
                return ResourceManager.GetString("Resource_ExternalIdAlreadyExists", resourceCulture);
            }
        }
        
        public static string Resource_Finished {
            get {
                return ResourceManager.GetString("Resource_Finished", resourceCulture);
            }
        }
        
        public static string Resource_Form_ResetMissionTime {
            get {
                return ResourceManager.GetString("Resource_Form_ResetMissionTime", resourceCulture);
            }
        }
        
        public static string Resource_HasBeenDeleted_ErrorMessage {
            get {
                return ResourceManager.GetString("Resource_HasBeenDeleted_ErrorMessage", resourceCulture);
            }
        }
        
        public static string Resource_HomeStation {
            get {
                return ResourceManager.GetString("Resource_HomeStation", resourceCulture);
            }
        }
        
        public static string Resource_Information {
            get {
                return ResourceManager.GetString("Resource_Information", resourceCulture);
            }
        }
        
        public static string Resource_IsActive {
            get {
                return ResourceManager.GetString("Resource_IsActive", resourceCulture);
            }
        }
        
        public static string Resource_IsEditable {
            get {
                return ResourceManager.GetString("Resource_IsEditable", resourceCulture);
            }
        }
        
        public static string Resource_IsExternal {
            get {
                return ResourceManager.GetString("Resource_IsExternal", resourceCulture);
            }
        }
        
        public static string Resource_IsGroup {
            get {
                return ResourceManager.GetString("Resource_IsGroup", resourceCulture);
            }
        }
        
        public static string Resource_IsOwnResource {
            get {
                return ResourceManager.GetString("Resource_IsOwnResource", resourceCulture);
            }
        }
        
        public static string Resource_IsSSR {
            get {
                return ResourceManager.GetString("Resource_IsSSR", resourceCulture);
            }
        }
        
        public static string Resource_LastUpdateInformation {
            get {
                return ResourceManager.GetString("Resource_LastUpdateInformation", resourceCulture);
            }
        }
        
        public static string Resource_LastUpdateInformationApiName {
            get {
                return ResourceManager.GetString("Resource_LastUpdateInformationApiName", resourceCulture);
            }
        }
        
        public static string Resource_LastUpdateInformationImportName {
            get {
                return ResourceManager.GetString("Resource_LastUpdateInformationImportName", resourceCulture);
            }
        }
        
        public static string Resource_LicensePlate {
            get {
                return ResourceManager.GetString("Resource_LicensePlate", resourceCulture);
            }
        }
        
        public static string Resource_LiveStreamLogin {
            get {
                return ResourceManager.GetString("Resource_LiveStreamLogin", resourceCulture);
            }
        }
        
        public static string Resource_LiveStreamPassword {
            get {
                return ResourceManager.GetString("Resource_LiveStreamPassword", resourceCulture);
            }
        }
        
        public static string Resource_LiveStreams {
            get {
                return ResourceManager.GetString("Resource_LiveStreams", resourceCulture);
            }
        }
        
        public static string Resource_LiveStreamType {
            get {
                return ResourceManager.GetString("Resource_LiveStreamType", resourceCulture);
            }
        }
        
        public static string Resource_LiveStreamUrl {
            get {
                return ResourceManager.GetString("Resource_LiveStreamUrl", resourceCulture);
            }
        }
        
        public static string Resource_MedicalTransport {
            get {
                return ResourceManager.GetString("Resource_MedicalTransport", resourceCulture);
            }
        }
        
        public static string Resource_Mission {
            get {
                return ResourceManager.GetString("Resource_Mission", resourceCulture);
            }
        }
        
        public static string Resource_Mobile {
            get {
                return ResourceManager.GetString("Resource_Mobile", resourceCulture);
            }
        }
        
        public static string Resource_MonitoringIds {
            get {
                return ResourceManager.GetString("Resource_MonitoringIds", resourceCulture);
            }
        }
        
        public static string Resource_MultiMissionDepartmentStation {
            get {
                return ResourceManager.GetString("Resource_MultiMissionDepartmentStation", resourceCulture);
            }
        }
        
        public static string Resource_Name {
            get {
                return ResourceManager.GetString("Resource_Name", resourceCulture);
            }
        }
        
        public static string Resource_NameServiceTypeExists {
            get {
                return ResourceManager.GetString("Resource_NameServiceTypeExists", resourceCulture);
            }
        }
        
        public static string Resource_NominalCrewLabel {
            get {
                return ResourceManager.GetString("Resource_NominalCrewLabel", resourceCulture);
            }
        }
        
        public static string Resource_Opta {
            get {
                return ResourceManager.GetString("Resource_Opta", resourceCulture);
            }
        }
        
        public static string Resource_Organization {
            get {
                return ResourceManager.GetString("Resource_Organization", resourceCulture);
            }
        }
        
        public static string Resource_Phone {
            get {
                return ResourceManager.GetString("Resource_Phone", resourceCulture);
            }
        }
        
        public static string Resource_RadioCall {
            get {
                return ResourceManager.GetString("Resource_RadioCall", resourceCulture);
            }
        }
        
        public static string Resource_RadioChannel {
            get {
                return ResourceManager.GetString("Resource_RadioChannel", resourceCulture);
            }
        }
        
        public static string Resource_RequiredGroupLeaderCount {
            get {
                return ResourceManager.GetString("Resource_RequiredGroupLeaderCount", resourceCulture);
            }
        }
        
        public static string Resource_RequiredResourceLeaderCount {
            get {
                return ResourceManager.GetString("Resource_RequiredResourceLeaderCount", resourceCulture);
            }
        }
        
        public static string Resource_RequiredStaffCount {
            get {
                return ResourceManager.GetString("Resource_RequiredStaffCount", resourceCulture);
            }
        }
        
        public static string Resource_ResourceType {
            get {
                return ResourceManager.GetString("Resource_ResourceType", resourceCulture);
            }
        }
        
        public static string Resource_ResourceTypeServiceTypeNotMatch {
            get {
                return ResourceManager.GetString("Resource_ResourceTypeServiceTypeNotMatch", resourceCulture);
            }
        }
        
        public static string Resource_SectorLeader {
            get {
                return ResourceManager.GetString("Resource_SectorLeader", resourceCulture);
            }
        }
        
        public static string Resource_ServiceType {
            get {
                return ResourceManager.GetString("Resource_ServiceType", resourceCulture);
            }
        }
        
        public static string Resource_SpecialEquipments {
            get {
                return ResourceManager.GetString("Resource_SpecialEquipments", resourceCulture);
            }
        }
        
        public static string Resource_Staff_Setter_Group_Leader_Count {
            get {
                return ResourceManager.GetString("Resource_Staff_Setter_Group_Leader_Count", resourceCulture);
            }
        }
        
        public static string Resource_Staff_Setter_Leader_Count {
            get {
                return ResourceManager.GetString("Resource_Staff_Setter_Leader_Count", resourceCulture);
            }
        }
        
        public static string Resource_Staff_Setter_Staff_Count {
            get {
                return ResourceManager.GetString("Resource_Staff_Setter_Staff_Count", resourceCulture);
            }
        }
        
        public static string Resource_Staff_Setter_Sum {
            get {
                return ResourceManager.GetString("Resource_Staff_Setter_Sum", resourceCulture);
            }
        }
        
        public static string Resource_StaffCount {
            get {
                return ResourceManager.GetString("Resource_StaffCount", resourceCulture);
            }
        }
        
        public static string Resource_Staging {
            get {
                return ResourceManager.GetString("Resource_Staging", resourceCulture);
            }
        }
        
        public static string Resource_Station {
            get {
                return ResourceManager.GetString("Resource_Station", resourceCulture);
            }
        }
        
        public static string Resource_Symbol {
            get {
                return ResourceManager.GetString("Resource_Symbol", resourceCulture);
            }
        }
        
        public static string Resource_Symbols {
            get {
                return ResourceManager.GetString("Resource_Symbols", resourceCulture);
            }
        }
        
        public static string Resource_TelemetryId {
            get {
                return ResourceManager.GetString("Resource_TelemetryId", resourceCulture);
            }
        }
        
        public static string Resource_TelemetryIdAlreadyExists {
            get {
                return ResourceManager.GetString("Resource_TelemetryIdAlreadyExists", resourceCulture);
            }
        }
        
        public static string Resource_Victims {
            get {
                return ResourceManager.GetString("Resource_Victims", resourceCulture);
            }
        }
        
        public static string ResourceAdd_DuplicatedResourcesByName {
            get {
                return ResourceManager.GetString("ResourceAdd_DuplicatedResourcesByName", resourceCulture);
            }
        }
        
        public static string ResourceAdd_NotAdded_DialogTitle {
            get {
                return ResourceManager.GetString("ResourceAdd_NotAdded_DialogTitle", resourceCulture);
            }
        }
        
        public static string ResourceAdd_NotAdded_ResourcesExistInCurrentMission {
            get {
                return ResourceManager.GetString("ResourceAdd_NotAdded_ResourcesExistInCurrentMission", resourceCulture);
            }
        }
        
        public static string ResourceAdd_ResourceUsedInOtherMission {
            get {
                return ResourceManager.GetString("ResourceAdd_ResourceUsedInOtherMission", resourceCulture);
            }
        }
        
        public static string ResourceAdd_Validation_DialogTitle {
            get {
                return ResourceManager.GetString("ResourceAdd_Validation_DialogTitle", resourceCulture);
            }
        }
        
        public static string ResourceChangeMissionStatusMenu_ResetMissionTime {
            get {
                return ResourceManager.GetString("ResourceChangeMissionStatusMenu_ResetMissionTime", resourceCulture);
            }
        }
        
        public static string ResourceDevice_CancelTakeOver {
            get {
                return ResourceManager.GetString("ResourceDevice_CancelTakeOver", resourceCulture);
            }
        }
        
        public static string ResourceDevice_DeviceBorrowed {
            get {
                return ResourceManager.GetString("ResourceDevice_DeviceBorrowed", resourceCulture);
            }
        }
        
        public static string ResourceDevice_DeviceConnected {
            get {
                return ResourceManager.GetString("ResourceDevice_DeviceConnected", resourceCulture);
            }
        }
        
        public static string ResourceDevice_DevicesNotUnique {
            get {
                return ResourceManager.GetString("ResourceDevice_DevicesNotUnique", resourceCulture);
            }
        }
        
        public static string ResourceDevice_DevicesNotUniqueDialogMessage {
            get {
                return ResourceManager.GetString("ResourceDevice_DevicesNotUniqueDialogMessage", resourceCulture);
            }
        }
        
        public static string ResourceDevice_MonitoringId {
            get {
                return ResourceManager.GetString("ResourceDevice_MonitoringId", resourceCulture);
            }
        }
        
        public static string ResourceDevice_OPTA {
            get {
                return ResourceManager.GetString("ResourceDevice_OPTA", resourceCulture);
            }
        }
        
        public static string ResourceDevice_OptaAlreadyUsed {
            get {
                return ResourceManager.GetString("ResourceDevice_OptaAlreadyUsed", resourceCulture);
            }
        }
        
        public static string ResourceDevice_OptaAlreadyUsedTitle {
            get {
                return ResourceManager.GetString("ResourceDevice_OptaAlreadyUsedTitle", resourceCulture);
            }
        }
        
        public static string ResourceDevice_OptaInfoClose {
            get {
                return ResourceManager.GetString("ResourceDevice_OptaInfoClose", resourceCulture);
            }
        }
        
        public static string ResourceDevice_TakeOver_Pernamently {
            get {
                return ResourceManager.GetString("ResourceDevice_TakeOver_Pernamently", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_DispatchNoteLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_DispatchNoteLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_IsLeader {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_IsLeader", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_MaxMissionTimeLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_MaxMissionTimeLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_MissionAreaLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_MissionAreaLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_OrganogramAreaLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_OrganogramAreaLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_PlannedMessageLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_PlannedMessageLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_Receiver {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_Receiver", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_Sender {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_Sender", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_SendMessage {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_SendMessage", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_StagingAreaLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_StagingAreaLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_TimeLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_TimeLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_Title {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_Title", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_UserMessageLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_UserMessageLabel", resourceCulture);
            }
        }
        
        public static string ResourceDispatchNoteDialog_WorkingStatusLabel {
            get {
                return ResourceManager.GetString("ResourceDispatchNoteDialog_WorkingStatusLabel", resourceCulture);
            }
        }
        
        public static string ResourceEdit_Save {
            get {
                return ResourceManager.GetString("ResourceEdit_Save", resourceCulture);
            }
        }
        
        public static string ResourceEdit_SaveChanges {
            get {
                return ResourceManager.GetString("ResourceEdit_SaveChanges", resourceCulture);
            }
        }
        
        public static string ResourceFilterQuickAccess_Filter_Resource {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_Filter_Resource", resourceCulture);
            }
        }
    }
}
