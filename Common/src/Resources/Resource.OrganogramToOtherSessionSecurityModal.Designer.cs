namespace Common.Resources {
    public partial class Resource {
        
        public static string Organogram_RadioCallLabel {
            get {
                return ResourceManager.GetString("Organogram_RadioCallLabel", resourceCulture);
            }
        }
        
        public static string Organogram_RadioChannelLabel {
            get {
                return ResourceManager.GetString("Organogram_RadioChannelLabel", resourceCulture);
            }
        }
        
        public static string Organogram_Resources {
            get {
                return ResourceManager.GetString("Organogram_Resources", resourceCulture);
            }
        }
        
        public static string Organogram_Template_AddFail {
            get {
                return ResourceManager.GetString("Organogram_Template_AddFail", resourceCulture);
            }
        }
        
        public static string Organogram_Template_AddSuccess {
            get {
                return ResourceManager.GetString("Organogram_Template_AddSuccess", resourceCulture);
            }
        }
        
        public static string Organogram_Template_DeleteFail {
            get {
                return ResourceManager.GetString("Organogram_Template_DeleteFail", resourceCulture);
            }
        }
        
        public static string Organogram_Template_DeleteSuccess {
            get {
                return ResourceManager.GetString("Organogram_Template_DeleteSuccess", resourceCulture);
            }
        }
        
        public static string Organogram_Template_UseFail {
            get {
                return ResourceManager.GetString("Organogram_Template_UseFail", resourceCulture);
            }
        }
        
        public static string Organogram_Template_UseSuccess {
            get {
                return ResourceManager.GetString("Organogram_Template_UseSuccess", resourceCulture);
            }
        }
        
        public static string OrganogramAddSelectorDialog_AddMission {
            get {
                return ResourceManager.GetString("OrganogramAddSelectorDialog_AddMission", resourceCulture);
            }
        }
        
        public static string OrganogramAreaContactTypeEnum_Command {
            get {
                return ResourceManager.GetString("OrganogramAreaContactTypeEnum_Command", resourceCulture);
            }
        }
        
        public static string OrganogramAreaContactTypeEnum_Contact {
            get {
                return ResourceManager.GetString("OrganogramAreaContactTypeEnum_Contact", resourceCulture);
            }
        }
        
        public static string OrganogramAreaContactTypeEnum_ExternalEmail {
            get {
                return ResourceManager.GetString("OrganogramAreaContactTypeEnum_ExternalEmail", resourceCulture);
            }
        }
        
        public static string OrganogramAreaContactTypeEnum_Facsimile {
            get {
                return ResourceManager.GetString("OrganogramAreaContactTypeEnum_Facsimile", resourceCulture);
            }
        }
        
        public static string OrganogramAreaContactTypeEnum_InternalEmail {
            get {
                return ResourceManager.GetString("OrganogramAreaContactTypeEnum_InternalEmail", resourceCulture);
            }
        }
        
        public static string OrganograMaterialOrderDetailDialog_Return {
            get {
                return ResourceManager.GetString("OrganograMaterialOrderDetailDialog_Return", resourceCulture);
            }
        }
        
        public static string OrganogramCardView_CommandTeam {
            get {
                return ResourceManager.GetString("OrganogramCardView_CommandTeam", resourceCulture);
            }
        }
        
        public static string OrganogramCardView_ContactsHeader {
            get {
                return ResourceManager.GetString("OrganogramCardView_ContactsHeader", resourceCulture);
            }
        }
        
        public static string OrganogramData_AreaDescriptionLabel {
            get {
                return ResourceManager.GetString("OrganogramData_AreaDescriptionLabel", resourceCulture);
            }
        }
        
        public static string OrganogramDataAreaTasks_Header {
            get {
                return ResourceManager.GetString("OrganogramDataAreaTasks_Header", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesDialog_Count {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesDialog_Count", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesDialog_CountPositiveNumber {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesDialog_CountPositiveNumber", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesDialog_Description {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesDialog_Description", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesDialog_ShortName {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesDialog_ShortName", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesDialog_SymbolLabel {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesDialog_SymbolLabel", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesDialog_SymbolSelect {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesDialog_SymbolSelect", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesList_ChildSummaryHeader {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesList_ChildSummaryHeader", resourceCulture);
            }
        }
        
        public static string OrganogramDataDamagesList_Header {
            get {
                return ResourceManager.GetString("OrganogramDataDamagesList_Header", resourceCulture);
            }
        }
        
        public static string OrganogramDataResourcesList_Header {
            get {
                return ResourceManager.GetString("OrganogramDataResourcesList_Header", resourceCulture);
            }
        }
        
        public static string OrganogramDataResourcesListItem_ChannelLabel {
            get {
                return ResourceManager.GetString("OrganogramDataResourcesListItem_ChannelLabel", resourceCulture);
            }
        }
        
        public static string OrganogramDeleteSelectorDialog_DeleteMission {
            get {
                return ResourceManager.GetString("OrganogramDeleteSelectorDialog_DeleteMission", resourceCulture);
            }
        }
        
        public static string OrganogramDeleteSelectorDialog_DeleteSector {
            get {
                return ResourceManager.GetString("OrganogramDeleteSelectorDialog_DeleteSector", resourceCulture);
            }
        }
        
        public static string OrganogramDeleteSelectorDialog_DeleteStaging {
            get {
                return ResourceManager.GetString("OrganogramDeleteSelectorDialog_DeleteStaging", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementContactsFormDialog_NameLabel {
            get {
                return ResourceManager.GetString("OrganogramEnforcementContactsFormDialog_NameLabel", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementContactsFormDialog_OtherContactsHeader {
            get {
                return ResourceManager.GetString("OrganogramEnforcementContactsFormDialog_OtherContactsHeader", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementContactsFormDialog_PhoneLabel {
            get {
                return ResourceManager.GetString("OrganogramEnforcementContactsFormDialog_PhoneLabel", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementContactsFormDialog_RoleLabel {
            get {
                return ResourceManager.GetString("OrganogramEnforcementContactsFormDialog_RoleLabel", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementContactsFormDialog_ServiceTypeLabel {
            get {
                return ResourceManager.GetString("OrganogramEnforcementContactsFormDialog_ServiceTypeLabel", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementContactsFormDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramEnforcementContactsFormDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementTopMenuSpecialData_At {
            get {
                return ResourceManager.GetString("OrganogramEnforcementTopMenuSpecialData_At", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementTopMenuSpecialData_AtSmall {
            get {
                return ResourceManager.GetString("OrganogramEnforcementTopMenuSpecialData_AtSmall", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementTopMenuSpecialData_By {
            get {
                return ResourceManager.GetString("OrganogramEnforcementTopMenuSpecialData_By", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementTopMenuSpecialData_Department {
            get {
                return ResourceManager.GetString("OrganogramEnforcementTopMenuSpecialData_Department", resourceCulture);
            }
        }
        
        public static string OrganogramEnforcementTopMenuSpecialData_Reference {
            get {
                return ResourceManager.GetString("OrganogramEnforcementTopMenuSpecialData_Reference", resourceCulture);
            }
        }
        
        public static string OrganogramForm_AbbreviationLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_AbbreviationLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_AddressLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_AddressLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_AllLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_AllLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_BasicDataLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_BasicDataLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_ChangeDepartmentConfirmationDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramForm_ChangeDepartmentConfirmationDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramForm_ChangeDepartmentConfirmationDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramForm_ChangeDepartmentConfirmationDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramForm_CommunicationLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_CommunicationLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_ConfirmationDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramForm_ConfirmationDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramForm_ConfirmationDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramForm_ConfirmationDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramForm_ConfirmReuseRadioChannel {
            get {
                return ResourceManager.GetString("OrganogramForm_ConfirmReuseRadioChannel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_CoordinatesLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_CoordinatesLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_DeleteConfirmationDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramForm_DeleteConfirmationDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramForm_DeleteConfirmationDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramForm_DeleteConfirmationDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramForm_DepartmentLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_DepartmentLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_DisconnectChildMission {
            get {
                return ResourceManager.GetString("OrganogramForm_DisconnectChildMission", resourceCulture);
            }
        }
        
        public static string OrganogramForm_DisconnectChildMissionConfirmationDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramForm_DisconnectChildMissionConfirmationDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramForm_EmailLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_EmailLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_ExternalIdLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_ExternalIdLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_FaxLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_FaxLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_IsPlannedLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_IsPlannedLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_LeaderLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_LeaderLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_LeadingResourceLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_LeadingResourceLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_LocationLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_LocationLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_MainTask {
            get {
                return ResourceManager.GetString("OrganogramForm_MainTask", resourceCulture);
            }
        }
        
        public static string OrganogramForm_MobileLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_MobileLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_MultipleDepartmentsForMissionAreaDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramForm_MultipleDepartmentsForMissionAreaDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramForm_OnlyDeleteOrganogramArea {
            get {
                return ResourceManager.GetString("OrganogramForm_OnlyDeleteOrganogramArea", resourceCulture);
            }
        }
        
        public static string OrganogramForm_OtherInformationLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_OtherInformationLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_PhoneLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_PhoneLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_PositionSystemLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_PositionSystemLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_RadioCallLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_RadioCallLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_RadioChannelGroup {
            get {
                return ResourceManager.GetString("OrganogramForm_RadioChannelGroup", resourceCulture);
            }
        }
        
        public static string OrganogramForm_Resources {
            get {
                return ResourceManager.GetString("OrganogramForm_Resources", resourceCulture);
            }
        }
        
        public static string OrganogramForm_SCBALabel {
            get {
                return ResourceManager.GetString("OrganogramForm_SCBALabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_SearchAddressAndPlaceLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_SearchAddressAndPlaceLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_SectorChannelLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_SectorChannelLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_StaffLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_StaffLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_StagingChannelLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_StagingChannelLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_SymbolLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_SymbolLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_TimeAndPlace {
            get {
                return ResourceManager.GetString("OrganogramForm_TimeAndPlace", resourceCulture);
            }
        }
        
        public static string OrganogramForm_TroopersLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_TroopersLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_TroopLeadersLabel {
            get {
                return ResourceManager.GetString("OrganogramForm_TroopLeadersLabel", resourceCulture);
            }
        }
        
        public static string OrganogramForm_UnshareDepartmentConfirmationDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramForm_UnshareDepartmentConfirmationDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramForm_UnshareDepartmentConfirmationDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramForm_UnshareDepartmentConfirmationDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramFormChildrenNotificationDialog_Text {
            get {
                return ResourceManager.GetString("OrganogramFormChildrenNotificationDialog_Text", resourceCulture);
            }
        }
        
        public static string OrganogramFormLeaderDialog_ContactLabel {
            get {
                return ResourceManager.GetString("OrganogramFormLeaderDialog_ContactLabel", resourceCulture);
            }
        }
        
        public static string OrganogramFormLeaderDialog_ContactTypeLabel {
            get {
                return ResourceManager.GetString("OrganogramFormLeaderDialog_ContactTypeLabel", resourceCulture);
            }
        }
        
        public static string OrganogramFormLeaderDialog_Header {
            get {
                return ResourceManager.GetString("OrganogramFormLeaderDialog_Header", resourceCulture);
            }
        }
        
        public static string OrganogramHeader_CentralLevel {
            get {
                return ResourceManager.GetString("OrganogramHeader_CentralLevel", resourceCulture);
            }
        }
        
        public static string OrganogramHeader_HomeLevel {
            get {
                return ResourceManager.GetString("OrganogramHeader_HomeLevel", resourceCulture);
            }
        }
        
        public static string OrganogramHeader_LeadChannelLabel {
            get {
                return ResourceManager.GetString("OrganogramHeader_LeadChannelLabel", resourceCulture);
            }
        }
        
        public static string OrganogramHeader_Level {
            get {
                return ResourceManager.GetString("OrganogramHeader_Level", resourceCulture);
            }
        }
        
        public static string OrganogramHeader_TotalStaffLabel {
            get {
                return ResourceManager.GetString("OrganogramHeader_TotalStaffLabel", resourceCulture);
            }
        }
        
        public static string OrganogramHeaderSortToggle_automaticSorting {
            get {
                return ResourceManager.GetString("OrganogramHeaderSortToggle_automaticSorting", resourceCulture);
            }
        }
        
        public static string OrganogramHeaderSortToggle_manualSorting {
            get {
                return ResourceManager.GetString("OrganogramHeaderSortToggle_manualSorting", resourceCulture);
            }
        }
        
        public static string OrganogramItem_MainMission {
            get {
                return ResourceManager.GetString("OrganogramItem_MainMission", resourceCulture);
            }
        }
        
        public static string Organogramm_AddNewLeaderLeaderNotDefined {
            get {
                return ResourceManager.GetString("Organogramm_AddNewLeaderLeaderNotDefined", resourceCulture);
            }
        }
        
        public static string Organogramm_AddNewLeaderMessage {
            get {
                return ResourceManager.GetString("Organogramm_AddNewLeaderMessage", resourceCulture);
            }
        }
        
        public static string Organogramm_AddNewLeaderTitel {
            get {
                return ResourceManager.GetString("Organogramm_AddNewLeaderTitel", resourceCulture);
            }
        }
        
        public static string Organogramm_Subreport_1 {
            get {
                return ResourceManager.GetString("Organogramm_Subreport_1", resourceCulture);
            }
        }
        
        public static string Organogramm_Subreport_2 {
            get {
                return ResourceManager.GetString("Organogramm_Subreport_2", resourceCulture);
            }
        }
        
        public static string Organogramm_Subreport_3 {
            get {
                return ResourceManager.GetString("Organogramm_Subreport_3", resourceCulture);
            }
        }
        
        public static string OrganogramMaterialOrderDetailDialog_ConfirmReturned {
            get {
                return ResourceManager.GetString("OrganogramMaterialOrderDetailDialog_ConfirmReturned", resourceCulture);
            }
        }
        
        public static string OrganogramMaterialOrderDetailDialog_ManualSection {
            get {
                return ResourceManager.GetString("OrganogramMaterialOrderDetailDialog_ManualSection", resourceCulture);
            }
        }
        
        public static string OrganogramMaterialOrderDetailDialog_OnReturnTab {
            get {
                return ResourceManager.GetString("OrganogramMaterialOrderDetailDialog_OnReturnTab", resourceCulture);
            }
        }
        
        public static string OrganogramMaterialOrderDetailDialog_OrderSection {
            get {
                return ResourceManager.GetString("OrganogramMaterialOrderDetailDialog_OrderSection", resourceCulture);
            }
        }
        
        public static string OrganogramMaterialOrderDetailDialog_Return {
            get {
                return ResourceManager.GetString("OrganogramMaterialOrderDetailDialog_Return", resourceCulture);
            }
        }
        
        public static string OrganogramMaterialOrderDetailDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramMaterialOrderDetailDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramMergeConfirmationDialog_MessageManualSorting {
            get {
                return ResourceManager.GetString("OrganogramMergeConfirmationDialog_MessageManualSorting", resourceCulture);
            }
        }
        
        public static string OrganogramMergeConfirmationDialog_MessageMerge {
            get {
                return ResourceManager.GetString("OrganogramMergeConfirmationDialog_MessageMerge", resourceCulture);
            }
        }
        
        public static string OrganogramMergeConfirmationDialog_MessageMergeStaging {
            get {
                return ResourceManager.GetString("OrganogramMergeConfirmationDialog_MessageMergeStaging", resourceCulture);
            }
        }
        
        public static string OrganogramMergeConfirmationDialog_MessageSectorMoveLevelUp {
            get {
                return ResourceManager.GetString("OrganogramMergeConfirmationDialog_MessageSectorMoveLevelUp", resourceCulture);
            }
        }
        
        public static string OrganogramMergeConfirmationDialog_MessageStagingMoveLevelUp {
            get {
                return ResourceManager.GetString("OrganogramMergeConfirmationDialog_MessageStagingMoveLevelUp", resourceCulture);
            }
        }
        
        public static string OrganogramMergeConfirmationDialog_MessageSubsector {
            get {
                return ResourceManager.GetString("OrganogramMergeConfirmationDialog_MessageSubsector", resourceCulture);
            }
        }
        
        public static string OrganogramMergeConfirmationDialog_MessageSubstaging {
            get {
                return ResourceManager.GetString("OrganogramMergeConfirmationDialog_MessageSubstaging", resourceCulture);
            }
        }
        
        public static string OrganogramMergeOrSubsectorSelectorDialog_ManualSorting {
            get {
                return ResourceManager.GetString("OrganogramMergeOrSubsectorSelectorDialog_ManualSorting", resourceCulture);
            }
        }
        
        public static string OrganogramMergeOrSubsectorSelectorDialog_Merge {
            get {
                return ResourceManager.GetString("OrganogramMergeOrSubsectorSelectorDialog_Merge", resourceCulture);
            }
        }
        
        public static string OrganogramMergeOrSubsectorSelectorDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramMergeOrSubsectorSelectorDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramMergeOrSubsectorSelectorDialog_Subsector {
            get {
                return ResourceManager.GetString("OrganogramMergeOrSubsectorSelectorDialog_Subsector", resourceCulture);
            }
        }
        
        public static string OrganogramMergeOrSubsectorSelectorDialog_Substaging {
            get {
                return ResourceManager.GetString("OrganogramMergeOrSubsectorSelectorDialog_Substaging", resourceCulture);
            }
        }
        
        public static string OrganogramResourcesSelectionFilterMenu_LeaderHeader {
            get {
                return ResourceManager.GetString("OrganogramResourcesSelectionFilterMenu_LeaderHeader", resourceCulture);
            }
        }
        
        public static string OrganogramResourcesSelectionGrid_DateLabel {
            get {
                return ResourceManager.GetString("OrganogramResourcesSelectionGrid_DateLabel", resourceCulture);
            }
        }
        
        public static string OrganogramResourcesSelectionGrid_MissionStatusLabel {
            get {
                return ResourceManager.GetString("OrganogramResourcesSelectionGrid_MissionStatusLabel", resourceCulture);
            }
        }
        
        public static string OrganogramResourcesSelectionGrid_NameLabel {
            get {
                return ResourceManager.GetString("OrganogramResourcesSelectionGrid_NameLabel", resourceCulture);
            }
        }
        
        public static string OrganogramResourcesSelectionGrid_PersonelLabel {
            get {
                return ResourceManager.GetString("OrganogramResourcesSelectionGrid_PersonelLabel", resourceCulture);
            }
        }
        
        public static string OrganogramResourcesSelectionGrid_TooManyLeaders {
            get {
                return ResourceManager.GetString("OrganogramResourcesSelectionGrid_TooManyLeaders", resourceCulture);
            }
        }
        
        public static string OrganogramResourcesSelectionPersonelHeader_Header {
            get {
                return ResourceManager.GetString("OrganogramResourcesSelectionPersonelHeader_Header", resourceCulture);
            }
        }
        
        public static string OrganogramShareSetter_LoseAccessQuestion {
            get {
                return ResourceManager.GetString("OrganogramShareSetter_LoseAccessQuestion", resourceCulture);
            }
        }
        
        public static string OrganogramSymbolLabelDialog_Label {
            get {
                return ResourceManager.GetString("OrganogramSymbolLabelDialog_Label", resourceCulture);
            }
        }
        
        public static string OrganogramSymbolLabelDialog_LabelTooLong {
            get {
                return ResourceManager.GetString("OrganogramSymbolLabelDialog_LabelTooLong", resourceCulture);
            }
        }
        
        public static string OrganogramSymbolLabelDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramSymbolLabelDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_Add_EnforcementTitle {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_Add_EnforcementTitle", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_Add_OrganogramTitle {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_Add_OrganogramTitle", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_Author {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_Author", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_ChangeDepartmentConfirmationDialog_Message {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_ChangeDepartmentConfirmationDialog_Message", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_ChangeDepartmentConfirmationDialog_Title {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_ChangeDepartmentConfirmationDialog_Title", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_EnforcementTitle {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_EnforcementTitle", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_IsUsed {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_IsUsed", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_Name {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_Name", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_NoTemplate {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_NoTemplate", resourceCulture);
            }
        }
        
        public static string OrganogramTemplateDialog_OrganogramTitle {
            get {
                return ResourceManager.GetString("OrganogramTemplateDialog_OrganogramTitle", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_AddMissionAreaButtonLabel {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_AddMissionAreaButtonLabel", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_AddSectorAreaButtonLabel {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_AddSectorAreaButtonLabel", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_AddStagingAreaButtonLabel {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_AddStagingAreaButtonLabel", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_CardView {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_CardView", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_DispatchingNotDefined {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_DispatchingNotDefined", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_HeadersVisibility {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_HeadersVisibility", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_LeaderNotDefined {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_LeaderNotDefined", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_ParentAreaNotDefined {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_ParentAreaNotDefined", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_ResourcesVisibility {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_ResourcesVisibility", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_TasksVisibility {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_TasksVisibility", resourceCulture);
            }
        }
        
        public static string OrganogramTopMenu_TreeView {
            get {
                return ResourceManager.GetString("OrganogramTopMenu_TreeView", resourceCulture);
            }
        }
        
        public static string OrganogramTreeGroup_NoLeadingUnit {
            get {
                return ResourceManager.GetString("OrganogramTreeGroup_NoLeadingUnit", resourceCulture);
            }
        }
        
        public static string OrganogramTreeGroup_NoSectorsOrStagingYet {
            get {
                return ResourceManager.GetString("OrganogramTreeGroup_NoSectorsOrStagingYet", resourceCulture);
            }
        }
        
        public static string OrganogramTreeGroup_NoSectorsYet {
            get {
                return ResourceManager.GetString("OrganogramTreeGroup_NoSectorsYet", resourceCulture);
            }
        }
        
        public static string OrganogramTreeItem_RadioChannelLabel {
            get {
                return ResourceManager.GetString("OrganogramTreeItem_RadioChannelLabel", resourceCulture);
            }
        }
        
        public static string OrganogramTreeViewAddSectorSelectorDialog_AddSector {
            get {
                return ResourceManager.GetString("OrganogramTreeViewAddSectorSelectorDialog_AddSector", resourceCulture);
            }
        }
        
        public static string OrganogramTreeViewAddSectorSelectorDialog_AddStaging {
            get {
                return ResourceManager.GetString("OrganogramTreeViewAddSectorSelectorDialog_AddStaging", resourceCulture);
            }
        }
        
        public static string OrganogramTreeViewAddSectorSelectorDialog_Text {
            get {
                return ResourceManager.GetString("OrganogramTreeViewAddSectorSelectorDialog_Text", resourceCulture);
            }
        }
        
        public static string OrganogramValidation_OrganogramAreaWithChildrenCanNotBeDeleted {
            get {
                return ResourceManager.GetString("OrganogramValidation_OrganogramAreaWithChildrenCanNotBeDeleted", resourceCulture);
            }
        }
        
        public static string OrganogramValidation_OrganogramAreaWithMissionResourcesCanNotBeDeleted {
            get {
                return ResourceManager.GetString("OrganogramValidation_OrganogramAreaWithMissionResourcesCanNotBeDeleted", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string OtherSessionSecurityModal_Message {
            get {
                return ResourceManager.GetString("OtherSessionSecurityModal_Message", resourceCulture);
            }
        }
    }
}
