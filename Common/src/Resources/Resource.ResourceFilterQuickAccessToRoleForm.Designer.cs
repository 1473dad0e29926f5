namespace Common.Resources {
    public partial class Resource {
        
        public static string ResourceFilterQuickAccess_FilterEquipmentTitle {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_FilterEquipmentTitle"  , resourceCulture);
            }
        }
        
        public static string ResourceFilterQuickAccess_FilterMissionSearchLabel {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_FilterMissionSearchLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceFilterQuickAccess_FilterMissionTitle {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_FilterMissionTitle"  , resourceCulture);
            }
        }
        
        public static string ResourceFilterQuickAccess_FilterOwnershipOptionMyDepartment {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_FilterOwnershipOptionMyDepartment"  , resourceCulture);
            }
        }
        
        public static string ResourceFilterQuickAccess_FilterOwnershipOptionMyOwn {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_FilterOwnershipOptionMyOwn"  , resourceCulture);
            }
        }
        
        public static string ResourceFilterQuickAccess_FilterOwnershipTitle {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_FilterOwnershipTitle"  , resourceCulture);
            }
        }
        
        public static string ResourceFilterQuickAccess_FilterStateTitle {
            get {
                return ResourceManager.GetString("ResourceFilterQuickAccess_FilterStateTitle"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_FMSStatusAlarmed {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_FMSStatusAlarmed"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_FMSStatusArrived {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_FMSStatusArrived"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_FMSStatusFinished {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_FMSStatusFinished"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_FMSStatusMarch {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_FMSStatusMarch"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_FMSStatusStation {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_FMSStatusStation"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_Header {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_Header"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_ResourceName {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_ResourceName"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_ResourceStaff {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_ResourceStaff"  , resourceCulture);
            }
        }
        
        public static string ResourceFMSStatusReport_Title {
            get {
                return ResourceManager.GetString("ResourceFMSStatusReport_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_ActivityDurationInMinutes {
            get {
                return ResourceManager.GetString("ResourceForm_ActivityDurationInMinutes"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_ActualGroupLeaderCountLabel {
            get {
                return ResourceManager.GetString("ResourceForm_ActualGroupLeaderCountLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_ActualResourceLeaderCountLabel {
            get {
                return ResourceManager.GetString("ResourceForm_ActualResourceLeaderCountLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_ActualStaffCountLabel {
            get {
                return ResourceManager.GetString("ResourceForm_ActualStaffCountLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_AddFailed {
            get {
                return ResourceManager.GetString("ResourceForm_AddFailed"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_AddSuccess {
            get {
                return ResourceManager.GetString("ResourceForm_AddSuccess"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_AreaLabel {
            get {
                return ResourceManager.GetString("ResourceForm_AreaLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_Department {
            get {
                return ResourceManager.GetString("ResourceForm_Department"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_DisptachStatusLabel {
            get {
                return ResourceManager.GetString("ResourceForm_DisptachStatusLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_DropLeaderContainerText {
            get {
                return ResourceManager.GetString("ResourceForm_DropLeaderContainerText"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_DropMemberContainerText {
            get {
                return ResourceManager.GetString("ResourceForm_DropMemberContainerText"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_EditFailed {
            get {
                return ResourceManager.GetString("ResourceForm_EditFailed"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_EditSuccess {
            get {
                return ResourceManager.GetString("ResourceForm_EditSuccess"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_ExternalId_ShouldBeUnique {
            get {
                return ResourceManager.GetString("ResourceForm_ExternalId_ShouldBeUnique"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_FMSStatusLabel {
            get {
                return ResourceManager.GetString("ResourceForm_FMSStatusLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_IsFavouriteLabel {
            get {
                return ResourceManager.GetString("ResourceForm_IsFavouriteLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_LeaderLabel {
            get {
                return ResourceManager.GetString("ResourceForm_LeaderLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_MainDataLabel {
            get {
                return ResourceManager.GetString("ResourceForm_MainDataLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_MembersLabel {
            get {
                return ResourceManager.GetString("ResourceForm_MembersLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_NameAndServiceType_ShouldBeUnique {
            get {
                return ResourceManager.GetString("ResourceForm_NameAndServiceType_ShouldBeUnique"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_NameLabel {
            get {
                return ResourceManager.GetString("ResourceForm_NameLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_RadioCallLabel {
            get {
                return ResourceManager.GetString("ResourceForm_RadioCallLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_RadioChannelLabel {
            get {
                return ResourceManager.GetString("ResourceForm_RadioChannelLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_RealizationStatusLabel {
            get {
                return ResourceManager.GetString("ResourceForm_RealizationStatusLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_RemoveFromGroup {
            get {
                return ResourceManager.GetString("ResourceForm_RemoveFromGroup"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_RemoveFromMission {
            get {
                return ResourceManager.GetString("ResourceForm_RemoveFromMission"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_ServiceTypeLabel {
            get {
                return ResourceManager.GetString("ResourceForm_ServiceTypeLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceForm_TelemetryId_ShouldBeUnique {
            get {
                return ResourceManager.GetString("ResourceForm_TelemetryId_ShouldBeUnique"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_AddNewGroup {
            get {
                return ResourceManager.GetString("ResourceGrid_AddNewGroup"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_InvalidMissionActivityBreakStart {
            get {
                return ResourceManager.GetString("ResourceGrid_InvalidMissionActivityBreakStart"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_InvalidMissionActivityStartDate {
            get {
                return ResourceManager.GetString("ResourceGrid_InvalidMissionActivityStartDate"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_IsExternal {
            get {
                return ResourceManager.GetString("ResourceGrid_IsExternal"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_Remove {
            get {
                return ResourceManager.GetString("ResourceGrid_Remove"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_RemoveConfirmMessage {
            get {
                return ResourceManager.GetString("ResourceGrid_RemoveConfirmMessage"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_Ungroup {
            get {
                return ResourceManager.GetString("ResourceGrid_Ungroup"  , resourceCulture);
            }
        }
        
        public static string ResourceGrid_UngroupConfirmMessage {
            get {
                return ResourceManager.GetString("ResourceGrid_UngroupConfirmMessage"  , resourceCulture);
            }
        }
        
        public static string ResourceGroupForm_LeaderMissing {
            get {
                return ResourceManager.GetString("ResourceGroupForm_LeaderMissing"  , resourceCulture);
            }
        }
        
        public static string ResourceGroupNameHint_Text {
            get {
                return ResourceManager.GetString("ResourceGroupNameHint_Text"  , resourceCulture);
            }
        }
        
        public static string ResourceGroupNameHintsDialog_Add_Title {
            get {
                return ResourceManager.GetString("ResourceGroupNameHintsDialog_Add_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceGroupNameHintsDialog_Edit_Title {
            get {
                return ResourceManager.GetString("ResourceGroupNameHintsDialog_Edit_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceGroupsForm_Resources {
            get {
                return ResourceManager.GetString("ResourceGroupsForm_Resources"  , resourceCulture);
            }
        }
        
        public static string ResourceHistory_FeatureDisabled {
            get {
                return ResourceManager.GetString("ResourceHistory_FeatureDisabled"  , resourceCulture);
            }
        }
        
        public static string ResourceHistory_NotConfigured {
            get {
                return ResourceManager.GetString("ResourceHistory_NotConfigured"  , resourceCulture);
            }
        }
        
        public static string ResourceHistory_NotLicensed {
            get {
                return ResourceManager.GetString("ResourceHistory_NotLicensed"  , resourceCulture);
            }
        }
        
        public static string ResourceHistory_Unreachable {
            get {
                return ResourceManager.GetString("ResourceHistory_Unreachable"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_AvailableName {
            get {
                return ResourceManager.GetString("ResourceManagementReport_AvailableName"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_FinishedName {
            get {
                return ResourceManager.GetString("ResourceManagementReport_FinishedName"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_Header {
            get {
                return ResourceManager.GetString("ResourceManagementReport_Header"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_MissionName {
            get {
                return ResourceManager.GetString("ResourceManagementReport_MissionName"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_ShowSubsectorsChannels {
            get {
                return ResourceManager.GetString("ResourceManagementReport_ShowSubsectorsChannels"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_StagingName {
            get {
                return ResourceManager.GetString("ResourceManagementReport_StagingName"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_Title {
            get {
                return ResourceManager.GetString("ResourceManagementReport_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_TotalName {
            get {
                return ResourceManager.GetString("ResourceManagementReport_TotalName"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_WithoutMissionAssignmentName {
            get {
                return ResourceManager.GetString("ResourceManagementReport_WithoutMissionAssignmentName"  , resourceCulture);
            }
        }
        
        public static string ResourceManagementReport_WithoutStagingAssignmentName {
            get {
                return ResourceManager.GetString("ResourceManagementReport_WithoutStagingAssignmentName"  , resourceCulture);
            }
        }
        
        public static string ResourceOrganogramContract_All {
            get {
                return ResourceManager.GetString("ResourceOrganogramContract_All"  , resourceCulture);
            }
        }
        
        public static string ResourceOrganogramContract_Without {
            get {
                return ResourceManager.GetString("ResourceOrganogramContract_Without"  , resourceCulture);
            }
        }
        
        public static string ResourcePersonnelDialog_AddTitle {
            get {
                return ResourceManager.GetString("ResourcePersonnelDialog_AddTitle"  , resourceCulture);
            }
        }
        
        public static string ResourcePersonnelDialog_EditTitle {
            get {
                return ResourceManager.GetString("ResourcePersonnelDialog_EditTitle"  , resourceCulture);
            }
        }
        
        public static string ResourcePersonnelDialog_Function {
            get {
                return ResourceManager.GetString("ResourcePersonnelDialog_Function"  , resourceCulture);
            }
        }
        
        public static string ResourcePersonnelDialog_Person {
            get {
                return ResourceManager.GetString("ResourcePersonnelDialog_Person"  , resourceCulture);
            }
        }
        
        public static string Resources_SCBA {
            get {
                return ResourceManager.GetString("Resources_SCBA"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_Active {
            get {
                return ResourceManager.GetString("ResourceServices_Active"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_All {
            get {
                return ResourceManager.GetString("ResourceServices_All"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_Army {
            get {
                return ResourceManager.GetString("ResourceServices_Army"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_Command {
            get {
                return ResourceManager.GetString("ResourceServices_Command"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_EMS {
            get {
                return ResourceManager.GetString("ResourceServices_EMS"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_Fire {
            get {
                return ResourceManager.GetString("ResourceServices_Fire"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_Other {
            get {
                return ResourceManager.GetString("ResourceServices_Other"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_Police {
            get {
                return ResourceManager.GetString("ResourceServices_Police"  , resourceCulture);
            }
        }
        
        public static string ResourceServices_Usar {
            get {
                return ResourceManager.GetString("ResourceServices_Usar"  , resourceCulture);
            }
        }
        
        public static string ResourceSmartSenseAndRescue_Label {
            get {
                return ResourceManager.GetString("ResourceSmartSenseAndRescue_Label"  , resourceCulture);
            }
        }
        
        public static string ResourceSpecialEquipment_Amount {
            get {
                return ResourceManager.GetString("ResourceSpecialEquipment_Amount"  , resourceCulture);
            }
        }
        
        public static string ResourceSpecialEquipment_Name {
            get {
                return ResourceManager.GetString("ResourceSpecialEquipment_Name"  , resourceCulture);
            }
        }
        
        public static string ResourcesSimpleList_ActualStaff {
            get {
                return ResourceManager.GetString("ResourcesSimpleList_ActualStaff"  , resourceCulture);
            }
        }
        
        public static string ResourcesSimpleList_FMSStatusAlarmed {
            get {
                return ResourceManager.GetString("ResourcesSimpleList_FMSStatusAlarmed"  , resourceCulture);
            }
        }
        
        public static string ResourcesSimpleList_FMSStatusArrived {
            get {
                return ResourceManager.GetString("ResourcesSimpleList_FMSStatusArrived"  , resourceCulture);
            }
        }
        
        public static string ResourcesSimpleList_FMSStatusFinished {
            get {
                return ResourceManager.GetString("ResourcesSimpleList_FMSStatusFinished"  , resourceCulture);
            }
        }
        
        public static string ResourcesSimpleList_FMSStatusMarch {
            get {
                return ResourceManager.GetString("ResourcesSimpleList_FMSStatusMarch"  , resourceCulture);
            }
        }
        
        public static string ResourcesSimpleList_FMSStatusStation {
            get {
                return ResourceManager.GetString("ResourcesSimpleList_FMSStatusStation"  , resourceCulture);
            }
        }
        
        public static string ResourcesSimpleList_Resource {
            get {
                return ResourceManager.GetString("ResourcesSimpleList_Resource"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_Age {
            get {
                return ResourceManager.GetString("ResourceSSR_Age"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_ClearMarkers {
            get {
                return ResourceManager.GetString("ResourceSSR_ClearMarkers"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_ClearMarkersConfirmation {
            get {
                return ResourceManager.GetString("ResourceSSR_ClearMarkersConfirmation"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_ClothingColor {
            get {
                return ResourceManager.GetString("ResourceSSR_ClothingColor"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_DayTime {
            get {
                return ResourceManager.GetString("ResourceSSR_DayTime"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_ForceStopSearch {
            get {
                return ResourceManager.GetString("ResourceSSR_ForceStopSearch"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_ForceStopSearchMessage {
            get {
                return ResourceManager.GetString("ResourceSSR_ForceStopSearchMessage"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_PersonStatus {
            get {
                return ResourceManager.GetString("ResourceSSR_PersonStatus"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_Save {
            get {
                return ResourceManager.GetString("ResourceSSR_Save"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_Start {
            get {
                return ResourceManager.GetString("ResourceSSR_Start"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_StartTitle {
            get {
                return ResourceManager.GetString("ResourceSSR_StartTitle"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_Stop {
            get {
                return ResourceManager.GetString("ResourceSSR_Stop"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_StopSearchFail {
            get {
                return ResourceManager.GetString("ResourceSSR_StopSearchFail"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_StopTitle {
            get {
                return ResourceManager.GetString("ResourceSSR_StopTitle"  , resourceCulture);
            }
        }
        
        public static string ResourceSSR_Weather {
            get {
                return ResourceManager.GetString("ResourceSSR_Weather"  , resourceCulture);
            }
        }
        
        public static string ResourceStream_NewWindowButton {
            get {
                return ResourceManager.GetString("ResourceStream_NewWindowButton"  , resourceCulture);
            }
        }
        
        public static string ResourceStream_NewWindowCheckboxLabel {
            get {
                return ResourceManager.GetString("ResourceStream_NewWindowCheckboxLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceStream_SwitchCameraLabel {
            get {
                return ResourceManager.GetString("ResourceStream_SwitchCameraLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceStream_Title {
            get {
                return ResourceManager.GetString("ResourceStream_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceTelemetry_DataNotFound {
            get {
                return ResourceManager.GetString("ResourceTelemetry_DataNotFound"  , resourceCulture);
            }
        }
        
        public static string ResourceTelemetryDialog_Title {
            get {
                return ResourceManager.GetString("ResourceTelemetryDialog_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceType_Add_Title {
            get {
                return ResourceManager.GetString("ResourceType_Add_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceType_AlreadyUsed {
            get {
                return ResourceManager.GetString("ResourceType_AlreadyUsed"  , resourceCulture);
            }
        }
        
        public static string ResourceType_CannotDeleteUsedResourceType {
            get {
                return ResourceManager.GetString("ResourceType_CannotDeleteUsedResourceType"  , resourceCulture);
            }
        }
        
        public static string ResourceType_DescriptionLabel {
            get {
                return ResourceManager.GetString("ResourceType_DescriptionLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_Edit_Title {
            get {
                return ResourceManager.GetString("ResourceType_Edit_Title"  , resourceCulture);
            }
        }
        
        public static string ResourceType_NameAndServiceAlreadyExistsInfo {
            get {
                return ResourceManager.GetString("ResourceType_NameAndServiceAlreadyExistsInfo"  , resourceCulture);
            }
        }
        
        public static string ResourceType_RequiredGroupLeaderCountLabel {
            get {
                return ResourceManager.GetString("ResourceType_RequiredGroupLeaderCountLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_RequiredResourceLeaderCountLabel {
            get {
                return ResourceManager.GetString("ResourceType_RequiredResourceLeaderCountLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_RequiredStaffCountLabel {
            get {
                return ResourceManager.GetString("ResourceType_RequiredStaffCountLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_RestoreDeleted {
            get {
                return ResourceManager.GetString("ResourceType_RestoreDeleted"  , resourceCulture);
            }
        }
        
        public static string ResourceType_RestoreQuestion {
            get {
                return ResourceManager.GetString("ResourceType_RestoreQuestion"  , resourceCulture);
            }
        }
        
        public static string ResourceType_Roles {
            get {
                return ResourceManager.GetString("ResourceType_Roles"  , resourceCulture);
            }
        }
        
        public static string ResourceType_ServiceTypeLabel {
            get {
                return ResourceManager.GetString("ResourceType_ServiceTypeLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_StaffLabel {
            get {
                return ResourceManager.GetString("ResourceType_StaffLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_SymbolLabel {
            get {
                return ResourceManager.GetString("ResourceType_SymbolLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_TitleLabel {
            get {
                return ResourceManager.GetString("ResourceType_TitleLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_TypeAndServiceTypeAlreadyExistsInfo {
            get {
                return ResourceManager.GetString("ResourceType_TypeAndServiceTypeAlreadyExistsInfo"  , resourceCulture);
            }
        }
        
        public static string ResourceType_TypeLabel {
            get {
                return ResourceManager.GetString("ResourceType_TypeLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceType_TypeSymbol {
            get {
                return ResourceManager.GetString("ResourceType_TypeSymbol"  , resourceCulture);
            }
        }
        
        public static string ResourceType_UpdateConnectedEntitiesMessage {
            get {
                return ResourceManager.GetString("ResourceType_UpdateConnectedEntitiesMessage"  , resourceCulture);
            }
        }

        public static string ResourceType_UpdateCrowSizeToConnectedEntitiesMessage
        {
            get
            {
                return ResourceManager.GetString("ResourceType_UpdateCrowSizeToConnectedEntitiesMessage", resourceCulture);
            }
        }

        public static string ResourceTypeTable_DescriptionLabel {
            get {
                return ResourceManager.GetString("ResourceTypeTable_DescriptionLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceTypeTable_ServiceType {
            get {
                return ResourceManager.GetString("ResourceTypeTable_ServiceType"  , resourceCulture);
            }
        }
        
        public static string ResourceTypeTable_Staff {
            get {
                return ResourceManager.GetString("ResourceTypeTable_Staff"  , resourceCulture);
            }
        }
        
        public static string ResourceTypeTable_Symbol {
            get {
                return ResourceManager.GetString("ResourceTypeTable_Symbol"  , resourceCulture);
            }
        }
        
        public static string ResourceTypeTable_TypeLabel {
            get {
                return ResourceManager.GetString("ResourceTypeTable_TypeLabel"  , resourceCulture);
            }
        }
        
        public static string ResourceView_NameLabel {
            get {
                return ResourceManager.GetString("ResourceView_NameLabel"  , resourceCulture);
            }
        }
        
        public static string RoleDelete_EmptyReceiverGroupsAfterRoleRemoval {
            get {
                return ResourceManager.GetString("RoleDelete_EmptyReceiverGroupsAfterRoleRemoval"  , resourceCulture);
            }
        }
        
        public static string RoleDetailView_CheckBoxExternalRole {
            get {
                return ResourceManager.GetString("RoleDetailView_CheckBoxExternalRole"  , resourceCulture);
            }
        }
        
        public static string RoleDetailView_CheckBoxExternalUserViaEmailRole {
            get {
                return ResourceManager.GetString("RoleDetailView_CheckBoxExternalUserViaEmailRole"  , resourceCulture);
            }
        }
        
        public static string RoleDetailView_CheckBoxInternalRole {
            get {
                return ResourceManager.GetString("RoleDetailView_CheckBoxInternalRole"  , resourceCulture);
            }
        }
        
        public static string RoleFilter_Title {
            get {
                return ResourceManager.GetString("RoleFilter_Title"  , resourceCulture);
            }
        }
        
        public static string RoleForm_ChecklistEdit {
            get {
                return ResourceManager.GetString("RoleForm_ChecklistEdit"  , resourceCulture);
            }
        }
        
        public static string RoleForm_Checklists {
            get {
                return ResourceManager.GetString("RoleForm_Checklists"  , resourceCulture);
            }
        }
        
        public static string RoleForm_CX5Rights {
            get {
                return ResourceManager.GetString("RoleForm_CX5Rights"  , resourceCulture);
            }
        }
        
        public static string RoleForm_deactivated {
            get {
                return ResourceManager.GetString("RoleForm_deactivated"  , resourceCulture);
            }
        }
        
        public static string RoleForm_DepartmentsStations {
            get {
                return ResourceManager.GetString("RoleForm_DepartmentsStations"  , resourceCulture);
            }
        }
        
        public static string RoleForm_Description {
            get {
                return ResourceManager.GetString("RoleForm_Description"  , resourceCulture);
            }
        }
        
        public static string RoleForm_Details {
            get {
                return ResourceManager.GetString("RoleForm_Details"  , resourceCulture);
            }
        }
        
        public static string RoleForm_DocumentArchiveRights {
            get {
                return ResourceManager.GetString("RoleForm_DocumentArchiveRights"  , resourceCulture);
            }
        }
        
        public static string RoleForm_DorbevexId {
            get {
                return ResourceManager.GetString("RoleForm_DorbevexId"  , resourceCulture);
            }
        }
        
        public static string RoleForm_EmailForwarding {
            get {
                return ResourceManager.GetString("RoleForm_EmailForwarding"  , resourceCulture);
            }
        }
        
        public static string RoleForm_EmailForwardingAbsence {
            get {
                return ResourceManager.GetString("RoleForm_EmailForwardingAbsence"  , resourceCulture);
            }
        }
        
        public static string RoleForm_EmailInbox {
            get {
                return ResourceManager.GetString("RoleForm_EmailInbox"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionAssistant {
            get {
                return ResourceManager.GetString("RoleForm_FunctionAssistant"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionAutomaticCopy {
            get {
                return ResourceManager.GetString("RoleForm_FunctionAutomaticCopy"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionDefaultVictimsReportReceiver {
            get {
                return ResourceManager.GetString("RoleForm_FunctionDefaultVictimsReportReceiver"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionDorbevexRole {
            get {
                return ResourceManager.GetString("RoleForm_FunctionDorbevexRole"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionExternalRole {
            get {
                return ResourceManager.GetString("RoleForm_FunctionExternalRole"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionExternalUserViaEmailRole {
            get {
                return ResourceManager.GetString("RoleForm_FunctionExternalUserViaEmailRole"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionIncomingMailMonitoring {
            get {
                return ResourceManager.GetString("RoleForm_FunctionIncomingMailMonitoring"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionInternalRole {
            get {
                return ResourceManager.GetString("RoleForm_FunctionInternalRole"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionLeader {
            get {
                return ResourceManager.GetString("RoleForm_FunctionLeader"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionMobile {
            get {
                return ResourceManager.GetString("RoleForm_FunctionMobile"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionMultipleLogin {
            get {
                return ResourceManager.GetString("RoleForm_FunctionMultipleLogin"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionOperation {
            get {
                return ResourceManager.GetString("RoleForm_FunctionOperation"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionQualityManger {
            get {
                return ResourceManager.GetString("RoleForm_FunctionQualityManger"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionRadio {
            get {
                return ResourceManager.GetString("RoleForm_FunctionRadio"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionResourceRole {
            get {
                return ResourceManager.GetString("RoleForm_FunctionResourceRole"  , resourceCulture);
            }
        }
        
        public static string RoleForm_Functions {
            get {
                return ResourceManager.GetString("RoleForm_Functions"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionSetFilterStatusPressRelease {
            get {
                return ResourceManager.GetString("RoleForm_FunctionSetFilterStatusPressRelease"  , resourceCulture);
            }
        }
        
        public static string RoleForm_FunctionSetFilterStatusSituationReport {
            get {
                return ResourceManager.GetString("RoleForm_FunctionSetFilterStatusSituationReport"  , resourceCulture);
            }
        }
        
        public static string RoleForm_Imap {
            get {
                return ResourceManager.GetString("RoleForm_Imap"  , resourceCulture);
            }
        }
        
        public static string RoleForm_ImapEmail {
            get {
                return ResourceManager.GetString("RoleForm_ImapEmail"  , resourceCulture);
            }
        }
        
        public static string RoleForm_ImapPassword {
            get {
                return ResourceManager.GetString("RoleForm_ImapPassword"  , resourceCulture);
            }
        }
        
        public static string RoleForm_ImapServer {
            get {
                return ResourceManager.GetString("RoleForm_ImapServer"  , resourceCulture);
            }
        }
        
        public static string RoleForm_ImapServerPort {
            get {
                return ResourceManager.GetString("RoleForm_ImapServerPort"  , resourceCulture);
            }
        }
        
        public static string RoleForm_ImapUser {
            get {
                return ResourceManager.GetString("RoleForm_ImapUser"  , resourceCulture);
            }
        }
        
        public static string RoleForm_LandmarkObjectRights {
            get {
                return ResourceManager.GetString("RoleForm_LandmarkObjectRights"  , resourceCulture);
            }
        }
        
        public static string RoleForm_Logistics {
            get {
                return ResourceManager.GetString("RoleForm_Logistics"  , resourceCulture);
            }
        }
    }
}
