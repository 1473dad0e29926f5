namespace Common.Resources {
    public partial class Resource {
        
        public static string Overview_AllMessages_Label {
            get {
                return ResourceManager.GetString("Overview_AllMessages_Label", resourceCulture);
            }
        }
        
        public static string Overview_AttachmentFilter {
            get {
                return ResourceManager.GetString("Overview_AttachmentFilter", resourceCulture);
            }
        }
        
        public static string Overview_ClearFilter {
            get {
                return ResourceManager.GetString("Overview_ClearFilter", resourceCulture);
            }
        }
        
        public static string Overview_CompletedFilter {
            get {
                return ResourceManager.GetString("Overview_CompletedFilter", resourceCulture);
            }
        }
        
        public static string Overview_FavouriteMessageFilter {
            get {
                return ResourceManager.GetString("Overview_FavouriteMessageFilter", resourceCulture);
            }
        }
        
        public static string Overview_IncomingFilter {
            get {
                return ResourceManager.GetString("Overview_IncomingFilter", resourceCulture);
            }
        }
        
        public static string Overview_InProgressFilter {
            get {
                return ResourceManager.GetString("Overview_InProgressFilter", resourceCulture);
            }
        }
        
        public static string Overview_IsNotSameAddressForAllMessagesInGroupDialogOpen_Message {
            get {
                return ResourceManager.GetString("Overview_IsNotSameAddressForAllMessagesInGroupDialogOpen_Message", resourceCulture);
            }
        }
        
        public static string Overview_LinkFilter {
            get {
                return ResourceManager.GetString("Overview_LinkFilter", resourceCulture);
            }
        }
        
        public static string Overview_MessageTypesFilter {
            get {
                return ResourceManager.GetString("Overview_MessageTypesFilter", resourceCulture);
            }
        }
        
        public static string Overview_NewsFilter {
            get {
                return ResourceManager.GetString("Overview_NewsFilter", resourceCulture);
            }
        }
        
        public static string Overview_NoteFilter {
            get {
                return ResourceManager.GetString("Overview_NoteFilter", resourceCulture);
            }
        }
        
        public static string Overview_OpenFilter {
            get {
                return ResourceManager.GetString("Overview_OpenFilter", resourceCulture);
            }
        }
        
        public static string Overview_OrganogramFilter {
            get {
                return ResourceManager.GetString("Overview_OrganogramFilter", resourceCulture);
            }
        }
        
        public static string Overview_OutgoingFilter {
            get {
                return ResourceManager.GetString("Overview_OutgoingFilter", resourceCulture);
            }
        }
        
        public static string Overview_PlannedFilter {
            get {
                return ResourceManager.GetString("Overview_PlannedFilter", resourceCulture);
            }
        }
        
        public static string Overview_PressReleaseFilter {
            get {
                return ResourceManager.GetString("Overview_PressReleaseFilter", resourceCulture);
            }
        }
        
        public static string Overview_ResourcesFilter {
            get {
                return ResourceManager.GetString("Overview_ResourcesFilter", resourceCulture);
            }
        }
        
        public static string Overview_RoleFilter {
            get {
                return ResourceManager.GetString("Overview_RoleFilter", resourceCulture);
            }
        }
        
        public static string Overview_RoleFilter_All {
            get {
                return ResourceManager.GetString("Overview_RoleFilter_All", resourceCulture);
            }
        }
        
        public static string Overview_RoleFilter_Department {
            get {
                return ResourceManager.GetString("Overview_RoleFilter_Department", resourceCulture);
            }
        }
        
        public static string Overview_RoleFilter_Own {
            get {
                return ResourceManager.GetString("Overview_RoleFilter_Own", resourceCulture);
            }
        }
        
        public static string Overview_SentFilter {
            get {
                return ResourceManager.GetString("Overview_SentFilter", resourceCulture);
            }
        }
        
        public static string Overview_SituationReportFilter {
            get {
                return ResourceManager.GetString("Overview_SituationReportFilter", resourceCulture);
            }
        }
        
        public static string Overview_TimeFilter_12h {
            get {
                return ResourceManager.GetString("Overview_TimeFilter_12h", resourceCulture);
            }
        }
        
        public static string Overview_TimeFilter_24h {
            get {
                return ResourceManager.GetString("Overview_TimeFilter_24h", resourceCulture);
            }
        }
        
        public static string Overview_TimeFilter_All {
            get {
                return ResourceManager.GetString("Overview_TimeFilter_All", resourceCulture);
            }
        }
        
        public static string OverviewPageMenuBar_TextFieldFilterPopoverTitle {
            get {
                return ResourceManager.GetString("OverviewPageMenuBar_TextFieldFilterPopoverTitle", resourceCulture);
            }
        }
        
        public static string OverviewReport_DateName {
            get {
                return ResourceManager.GetString("OverviewReport_DateName", resourceCulture);
            }
        }
        
        public static string OverviewReport_FromName {
            get {
                return ResourceManager.GetString("OverviewReport_FromName", resourceCulture);
            }
        }
        
        public static string OverviewReport_FromToName {
            get {
                return ResourceManager.GetString("OverviewReport_FromToName", resourceCulture);
            }
        }
        
        public static string OverviewReport_IdName {
            get {
                return ResourceManager.GetString("OverviewReport_IdName", resourceCulture);
            }
        }
        
        public static string OverviewReport_MessageName {
            get {
                return ResourceManager.GetString("OverviewReport_MessageName", resourceCulture);
            }
        }
        
        public static string OverviewReport_PriorityName {
            get {
                return ResourceManager.GetString("OverviewReport_PriorityName", resourceCulture);
            }
        }
        
        public static string OverviewReport_RolesName {
            get {
                return ResourceManager.GetString("OverviewReport_RolesName", resourceCulture);
            }
        }
        
        public static string OverviewReport_SearchName {
            get {
                return ResourceManager.GetString("OverviewReport_SearchName", resourceCulture);
            }
        }
        
        public static string OverviewReport_StatusName {
            get {
                return ResourceManager.GetString("OverviewReport_StatusName", resourceCulture);
            }
        }
        
        public static string OverviewReport_Title {
            get {
                return ResourceManager.GetString("OverviewReport_Title", resourceCulture);
            }
        }
        
        public static string OverviewReport_ToName {
            get {
                return ResourceManager.GetString("OverviewReport_ToName", resourceCulture);
            }
        }
        
        public static string OverviewReport_TypesName {
            get {
                return ResourceManager.GetString("OverviewReport_TypesName", resourceCulture);
            }
        }
        
        public static string PainScaleDialog_Title {
            get {
                return ResourceManager.GetString("PainScaleDialog_Title", resourceCulture);
            }
        }
        
        public static string Partition_Invalid {
            get {
                return ResourceManager.GetString("Partition_Invalid", resourceCulture);
            }
        }
        
        public static string PasswordValidation_DigitNeeded {
            get {
                return ResourceManager.GetString("PasswordValidation_DigitNeeded", resourceCulture);
            }
        }
        
        public static string PasswordValidation_LowercaseNeeded {
            get {
                return ResourceManager.GetString("PasswordValidation_LowercaseNeeded", resourceCulture);
            }
        }
        
        public static string PasswordValidation_SpecialSymbolNeeded {
            get {
                return ResourceManager.GetString("PasswordValidation_SpecialSymbolNeeded", resourceCulture);
            }
        }
        
        public static string PasswordValidation_TooLong {
            get {
                return ResourceManager.GetString("PasswordValidation_TooLong", resourceCulture);
            }
        }
        
        public static string PasswordValidation_TooShort {
            get {
                return ResourceManager.GetString("PasswordValidation_TooShort", resourceCulture);
            }
        }
        
        public static string PasswordValidation_UppercaseNeeded {
            get {
                return ResourceManager.GetString("PasswordValidation_UppercaseNeeded", resourceCulture);
            }
        }
        
        public static string PermaDeleteUserMessage {
            get {
                return ResourceManager.GetString("PermaDeleteUserMessage", resourceCulture);
            }
        }
        
        public static string Personnel_AddNewPerson {
            get {
                return ResourceManager.GetString("Personnel_AddNewPerson", resourceCulture);
            }
        }
        
        public static string Personnel_FirstNameLabel {
            get {
                return ResourceManager.GetString("Personnel_FirstNameLabel", resourceCulture);
            }
        }
        
        public static string Personnel_LastNameLabel {
            get {
                return ResourceManager.GetString("Personnel_LastNameLabel", resourceCulture);
            }
        }
        
        public static string Personnel_NameAndServiceAlreadyExistsInfo {
            get {
                return ResourceManager.GetString("Personnel_NameAndServiceAlreadyExistsInfo", resourceCulture);
            }
        }
        
        public static string Personnel_ResourceTypeLabel {
            get {
                return ResourceManager.GetString("Personnel_ResourceTypeLabel", resourceCulture);
            }
        }
        
        public static string Personnel_ScbaLabel {
            get {
                return ResourceManager.GetString("Personnel_ScbaLabel", resourceCulture);
            }
        }
        
        public static string Personnel_ServiceTypeLabel {
            get {
                return ResourceManager.GetString("Personnel_ServiceTypeLabel", resourceCulture);
            }
        }
        
        public static string Personnel_SymbolLabel {
            get {
                return ResourceManager.GetString("Personnel_SymbolLabel", resourceCulture);
            }
        }
        
        public static string PersonnelDialog_Add_Title {
            get {
                return ResourceManager.GetString("PersonnelDialog_Add_Title", resourceCulture);
            }
        }
        
        public static string PersonnelDialog_Edit_Title {
            get {
                return ResourceManager.GetString("PersonnelDialog_Edit_Title", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_AttackSquad {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_AttackSquad", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_AttackSquadLeader {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_AttackSquadLeader", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_CommunicationAssistant {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_CommunicationAssistant", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_EngineerDriver {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_EngineerDriver", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_HoseSquad {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_HoseSquad", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_HoseSquadLeader {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_HoseSquadLeader", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_UnitLeader {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_UnitLeader", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_WaterSupplySquad {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_WaterSupplySquad", resourceCulture);
            }
        }
        
        public static string PersonnelFunctionEnum_WaterSupplySquadLeader {
            get {
                return ResourceManager.GetString("PersonnelFunctionEnum_WaterSupplySquadLeader", resourceCulture);
            }
        }
        
        public static string Police {
            get {
                return ResourceManager.GetString("Police", resourceCulture);
            }
        }
        
        public static string PoliceOrganogramAreaContactTypeEnum_Email {
            get {
                return ResourceManager.GetString("PoliceOrganogramAreaContactTypeEnum_Email", resourceCulture);
            }
        }
        
        public static string PoliceOrganogramAreaContactTypeEnum_Fax {
            get {
                return ResourceManager.GetString("PoliceOrganogramAreaContactTypeEnum_Fax", resourceCulture);
            }
        }
        
        public static string PoliceOrganogramAreaContactTypeEnum_Phone {
            get {
                return ResourceManager.GetString("PoliceOrganogramAreaContactTypeEnum_Phone", resourceCulture);
            }
        }
        
        public static string PoliceOrganogramAreaContactTypeEnum_RadioCall {
            get {
                return ResourceManager.GetString("PoliceOrganogramAreaContactTypeEnum_RadioCall", resourceCulture);
            }
        }
        
        public static string PoliceOrganogramAreaContactTypeEnum_RadioGroup {
            get {
                return ResourceManager.GetString("PoliceOrganogramAreaContactTypeEnum_RadioGroup", resourceCulture);
            }
        }
        
        public static string PredefinedFilterPopover_Title {
            get {
                return ResourceManager.GetString("PredefinedFilterPopover_Title", resourceCulture);
            }
        }
        
        public static string PredefinedFilterRow_FilterNameNotSetError {
            get {
                return ResourceManager.GetString("PredefinedFilterRow_FilterNameNotSetError", resourceCulture);
            }
        }
        
        public static string PredefinedFilterRow_FilterNamePlaceholder {
            get {
                return ResourceManager.GetString("PredefinedFilterRow_FilterNamePlaceholder", resourceCulture);
            }
        }
        
        public static string PredefinedFilterRow_SaveButtonTitle {
            get {
                return ResourceManager.GetString("PredefinedFilterRow_SaveButtonTitle", resourceCulture);
            }
        }
        
        public static string PredefinedFiltersPopover_ButtonPredefinedFiltersTooltip {
            get {
                return ResourceManager.GetString("PredefinedFiltersPopover_ButtonPredefinedFiltersTooltip", resourceCulture);
            }
        }
        
        public static string PredefinedMapLayerType_ArcGIS {
            get {
                return ResourceManager.GetString("PredefinedMapLayerType_ArcGIS", resourceCulture);
            }
        }
        
        public static string PredefinedMapLayerType_File {
            get {
                return ResourceManager.GetString("PredefinedMapLayerType_File", resourceCulture);
            }
        }
        
        public static string PredefinedMapLayerType_Kmlfile {
            get {
                return ResourceManager.GetString("PredefinedMapLayerType_Kmlfile", resourceCulture);
            }
        }
        
        public static string PredefinedMapLayerType_Shapefile {
            get {
                return ResourceManager.GetString("PredefinedMapLayerType_Shapefile", resourceCulture);
            }
        }
        
        public static string PredefinedMapLayerType_URL {
            get {
                return ResourceManager.GetString("PredefinedMapLayerType_URL", resourceCulture);
            }
        }
        
        public static string PredefinedMessage {
            get {
                return ResourceManager.GetString("PredefinedMessage", resourceCulture);
            }
        }
        
        public static string PredefinedMessage_MessageType {
            get {
                return ResourceManager.GetString("PredefinedMessage_MessageType", resourceCulture);
            }
        }
        
        public static string PredefinedMessage_Text {
            get {
                return ResourceManager.GetString("PredefinedMessage_Text", resourceCulture);
            }
        }
        
        public static string PredefinedMessageDialog_Attach {
            get {
                return ResourceManager.GetString("PredefinedMessageDialog_Attach", resourceCulture);
            }
        }
        
        public static string PredefinedMessageDialog_Close {
            get {
                return ResourceManager.GetString("PredefinedMessageDialog_Close", resourceCulture);
            }
        }
        
        public static string PredefinedMessageDialog_Replace {
            get {
                return ResourceManager.GetString("PredefinedMessageDialog_Replace", resourceCulture);
            }
        }
        
        public static string PredefinedMessages_Add_Title {
            get {
                return ResourceManager.GetString("PredefinedMessages_Add_Title", resourceCulture);
            }
        }
        
        public static string PredefinedMessages_Edit_Title {
            get {
                return ResourceManager.GetString("PredefinedMessages_Edit_Title", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Abbreviation {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Abbreviation", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_AddFailed {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_AddFailed", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_AddSucceeded {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_AddSucceeded", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_DeleteFailed {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_DeleteFailed", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_DepartmentStation {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_DepartmentStation", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_EditFailed {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_EditFailed", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_EditSucceeded {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_EditSucceeded", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Email {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Email", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Fax {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Fax", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Information {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Information", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Leader {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Leader", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_MobilePhone {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_MobilePhone", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Name {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Name", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Phone {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Phone", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_RadioCall {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_RadioCall", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_RadioChannel {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_RadioChannel", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Sector {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Sector", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_SectorChannels {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_SectorChannels", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Staging {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Staging", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_StagingChannels {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_StagingChannels", resourceCulture);
            }
        }
        
        public static string PredefinedOrganogram_Symbol {
            get {
                return ResourceManager.GetString("PredefinedOrganogram_Symbol", resourceCulture);
            }
        }
        
        public static string PredefinedResourceSpecialEquipment_AdditionalInfo {
            get {
                return ResourceManager.GetString("PredefinedResourceSpecialEquipment_AdditionalInfo", resourceCulture);
            }
        }
        
        public static string PredefinedResourceSpecialEquipment_Amount {
            get {
                return ResourceManager.GetString("PredefinedResourceSpecialEquipment_Amount", resourceCulture);
            }
        }
        
        public static string PredefinedResourceSpecialEquipment_Name {
            get {
                return ResourceManager.GetString("PredefinedResourceSpecialEquipment_Name", resourceCulture);
            }
        }
        
        public static string PredefinedResourceSpecialEquipment_UnitOfMeasure {
            get {
                return ResourceManager.GetString("PredefinedResourceSpecialEquipment_UnitOfMeasure", resourceCulture);
            }
        }
        
        public static string PRESS_button {
            get {
                return ResourceManager.GetString("PRESS_button", resourceCulture);
            }
        }
        
        public static string PressConferenceAlarm_Revoked {
            get {
                return ResourceManager.GetString("PressConferenceAlarm_Revoked", resourceCulture);
            }
        }
        
        public static string PressConferenceAlarm_Set {
            get {
                return ResourceManager.GetString("PressConferenceAlarm_Set", resourceCulture);
            }
        }
        
        public static string PressConferenceDialog_Location {
            get {
                return ResourceManager.GetString("PressConferenceDialog_Location", resourceCulture);
            }
        }
        
        public static string PressConferenceDialog_Title {
            get {
                return ResourceManager.GetString("PressConferenceDialog_Title", resourceCulture);
            }
        }
        
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string Process_Message {
            get {
                return ResourceManager.GetString("Process_Message", resourceCulture);
            }
        }
        
        public static string ProjectToScreen {
            get {
                return ResourceManager.GetString("ProjectToScreen", resourceCulture);
            }
        }
        
        public static string RadioChannel_Description {
            get {
                return ResourceManager.GetString("RadioChannel_Description", resourceCulture);
            }
        }
        
        public static string RadioChannel_Explanation {
            get {
                return ResourceManager.GetString("RadioChannel_Explanation", resourceCulture);
            }
        }
        
        public static string RadioChannel_GroupName {
            get {
                return ResourceManager.GetString("RadioChannel_GroupName", resourceCulture);
            }
        }
        
        public static string RadioChannel_Name {
            get {
                return ResourceManager.GetString("RadioChannel_Name", resourceCulture);
            }
        }
        
        public static string RadioChannel_Name_ShouldBeUnique {
            get {
                return ResourceManager.GetString("RadioChannel_Name_ShouldBeUnique", resourceCulture);
            }
        }
        
        public static string RadioChannel_SpeedDial {
            get {
                return ResourceManager.GetString("RadioChannel_SpeedDial", resourceCulture);
            }
        }
        
        public static string RadioChannel_SpeedDialLength {
            get {
                return ResourceManager.GetString("RadioChannel_SpeedDialLength", resourceCulture);
            }
        }
        
        public static string RadioChannel_SpeedDialLengthFour {
            get {
                return ResourceManager.GetString("RadioChannel_SpeedDialLengthFour", resourceCulture);
            }
        }
        
        public static string RadioChannel_SpeedDialLengthThree {
            get {
                return ResourceManager.GetString("RadioChannel_SpeedDialLengthThree", resourceCulture);
            }
        }
        
        public static string RadioChannel_Type {
            get {
                return ResourceManager.GetString("RadioChannel_Type", resourceCulture);
            }
        }
        
        public static string RadioChannelsDialog_Add_Title {
            get {
                return ResourceManager.GetString("RadioChannelsDialog_Add_Title", resourceCulture);
            }
        }
        
        public static string RadioChannelsDialog_Edit_Title {
            get {
                return ResourceManager.GetString("RadioChannelsDialog_Edit_Title", resourceCulture);
            }
        }
        
        public static string RadioChannelTypeEnum_DMO {
            get {
                return ResourceManager.GetString("RadioChannelTypeEnum_DMO", resourceCulture);
            }
        }
        
        public static string RadioChannelTypeEnum_TMO {
            get {
                return ResourceManager.GetString("RadioChannelTypeEnum_TMO", resourceCulture);
            }
        }
        
        public static string RadioChannelTypeEnum_TMOA {
            get {
                return ResourceManager.GetString("RadioChannelTypeEnum_TMOA", resourceCulture);
            }
        }
        
        public static string RadionChannel_Name_AlreadyExistsInfo {
            get {
                return ResourceManager.GetString("RadionChannel_Name_AlreadyExistsInfo", resourceCulture);
            }
        }
        
        public static string ReadinessTypeEnum_HalfTired {
            get {
                return ResourceManager.GetString("ReadinessTypeEnum_HalfTired", resourceCulture);
            }
        }
        
        public static string ReadinessTypeEnum_Ready {
            get {
                return ResourceManager.GetString("ReadinessTypeEnum_Ready", resourceCulture);
            }
        }
        
        public static string ReadinessTypeEnum_Tired {
            get {
                return ResourceManager.GetString("ReadinessTypeEnum_Tired", resourceCulture);
            }
        }
        
        public static string ReceiverName_Invalid {
            get {
                return ResourceManager.GetString("ReceiverName_Invalid", resourceCulture);
            }
        }
        
        public static string RelatedEquipment_Abbreviation {
            get {
                return ResourceManager.GetString("RelatedEquipment_Abbreviation", resourceCulture);
            }
        }
        
        public static string RelatedEquipment_FromResources {
            get {
                return ResourceManager.GetString("RelatedEquipment_FromResources", resourceCulture);
            }
        }
        
        public static string RelatedEquipment_Name {
            get {
                return ResourceManager.GetString("RelatedEquipment_Name", resourceCulture);
            }
        }
        
        public static string RelatedEquipment_Requested {
            get {
                return ResourceManager.GetString("RelatedEquipment_Requested", resourceCulture);
            }
        }
        
        public static string RelatedEquipment_Supplied {
            get {
                return ResourceManager.GetString("RelatedEquipment_Supplied", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_Action {
            get {
                return ResourceManager.GetString("RelatedETBOverview_Action", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_Department {
            get {
                return ResourceManager.GetString("RelatedETBOverview_Department", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_Description {
            get {
                return ResourceManager.GetString("RelatedETBOverview_Description", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_From {
            get {
                return ResourceManager.GetString("RelatedETBOverview_From", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_Person {
            get {
                return ResourceManager.GetString("RelatedETBOverview_Person", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_Role {
            get {
                return ResourceManager.GetString("RelatedETBOverview_Role", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_TimeStamp {
            get {
                return ResourceManager.GetString("RelatedETBOverview_TimeStamp", resourceCulture);
            }
        }
        
        public static string RelatedETBOverview_To {
            get {
                return ResourceManager.GetString("RelatedETBOverview_To", resourceCulture);
            }
        }
        
        public static string RelatedMessages_ICON {
            get {
                return ResourceManager.GetString("RelatedMessages_ICON", resourceCulture);
            }
        }
        
        public static string RelatedMessages_Message {
            get {
                return ResourceManager.GetString("RelatedMessages_Message", resourceCulture);
            }
        }
        
        public static string RelatedMessages_Receiver {
            get {
                return ResourceManager.GetString("RelatedMessages_Receiver", resourceCulture);
            }
        }
        
        public static string RelatedMessages_Sender {
            get {
                return ResourceManager.GetString("RelatedMessages_Sender", resourceCulture);
            }
        }
        
        public static string RelatedMessages_TimeStamp {
            get {
                return ResourceManager.GetString("RelatedMessages_TimeStamp", resourceCulture);
            }
        }
        
        public static string RelatedResources_Alarm {
            get {
                return ResourceManager.GetString("RelatedResources_Alarm", resourceCulture);
            }
        }
        
        public static string RelatedResources_Arrived {
            get {
                return ResourceManager.GetString("RelatedResources_Arrived", resourceCulture);
            }
        }
        
        public static string RelatedResources_Equipment {
            get {
                return ResourceManager.GetString("RelatedResources_Equipment", resourceCulture);
            }
        }
        
        public static string RelatedResources_Finished {
            get {
                return ResourceManager.GetString("RelatedResources_Finished", resourceCulture);
            }
        }
        
        public static string RelatedResources_FMS {
            get {
                return ResourceManager.GetString("RelatedResources_FMS", resourceCulture);
            }
        }
        
        public static string RelatedResources_March {
            get {
                return ResourceManager.GetString("RelatedResources_March", resourceCulture);
            }
        }
        
        public static string RelatedResources_Plan {
            get {
                return ResourceManager.GetString("RelatedResources_Plan", resourceCulture);
            }
        }
        
        public static string RelatedResources_Resource {
            get {
                return ResourceManager.GetString("RelatedResources_Resource", resourceCulture);
            }
        }
        
        public static string RelatedResources_ResourceName {
            get {
                return ResourceManager.GetString("RelatedResources_ResourceName", resourceCulture);
            }
        }
        
        public static string RelatedResources_Staff {
            get {
                return ResourceManager.GetString("RelatedResources_Staff", resourceCulture);
            }
        }
        
        public static string RelatedResources_Station {
            get {
                return ResourceManager.GetString("RelatedResources_Station", resourceCulture);
            }
        }
        
        public static string RelatedVictims_Number {
            get {
                return ResourceManager.GetString("RelatedVictims_Number", resourceCulture);
            }
        }
        
        public static string RelatedVictims_TimeStamp_Found {
            get {
                return ResourceManager.GetString("RelatedVictims_TimeStamp_Found", resourceCulture);
            }
        }
        
        public static string RelatedVictims_Tml {
            get {
                return ResourceManager.GetString("RelatedVictims_Tml", resourceCulture);
            }
        }
        
        public static string RelatedVictims_Triage {
            get {
                return ResourceManager.GetString("RelatedVictims_Triage", resourceCulture);
            }
        }
        
        public static string RelatedVictims_VicitimDestination {
            get {
                return ResourceManager.GetString("RelatedVictims_VicitimDestination", resourceCulture);
            }
        }
        
        public static string RelatedVictims_VictimFullName {
            get {
                return ResourceManager.GetString("RelatedVictims_VictimFullName", resourceCulture);
            }
        }
        
        public static string RelatedVictims_VictimLocation {
            get {
                return ResourceManager.GetString("RelatedVictims_VictimLocation", resourceCulture);
            }
        }
        
        public static string remove_equipment_confirmation_header {
            get {
                return ResourceManager.GetString("remove_equipment_confirmation_header", resourceCulture);
            }
        }
        
        public static string remove_equipment_confirmation_text {
            get {
                return ResourceManager.GetString("remove_equipment_confirmation_text", resourceCulture);
            }
        }
        
        public static string remove_item_confirmation_header {
            get {
                return ResourceManager.GetString("remove-item-confirmation-header", resourceCulture);
            }
        }
        
        public static string remove_item_confirmation_text {
            get {
                return ResourceManager.GetString("remove-item-confirmation-text", resourceCulture);
            }
        }
        
        public static string remove_resource_confirmation_header {
            get {
                return ResourceManager.GetString("remove_resource_confirmation_header", resourceCulture);
            }
        }
        
        public static string remove_resource_confirmation_text {
            get {
                return ResourceManager.GetString("remove_resource_confirmation_text", resourceCulture);
            }
        }
        
        public static string remove_victim_confirmation_header {
            get {
                return ResourceManager.GetString("remove_victim_confirmation_header", resourceCulture);
            }
        }
        
        public static string remove_victim_confirmation_text {
            get {
                return ResourceManager.GetString("remove_victim_confirmation_text", resourceCulture);
            }
        }
        
        public static string Report_EditDesign {
            get {
                return ResourceManager.GetString("Report_EditDesign", resourceCulture);
            }
        }
        
        public static string Report_IsDefault {
            get {
                return ResourceManager.GetString("Report_IsDefault", resourceCulture);
            }
        }
        
        public static string Report_IsVisible {
            get {
                return ResourceManager.GetString("Report_IsVisible", resourceCulture);
            }
        }
        
        public static string Report_LayoutData {
            get {
                return ResourceManager.GetString("Report_LayoutData", resourceCulture);
            }
        }
        
        public static string Report_MainReport {
            get {
                return ResourceManager.GetString("Report_MainReport", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Area {
            get {
                return ResourceManager.GetString("Report_MainReport_Area", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Checklist {
            get {
                return ResourceManager.GetString("Report_MainReport_Checklist", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Cockpit {
            get {
                return ResourceManager.GetString("Report_MainReport_Cockpit", resourceCulture);
            }
        }
        
        public static string Report_MainReport_Department {
            get {
                return ResourceManager.GetString("Report_MainReport_Department", resourceCulture);
            }
        }
        
        public static string Report_MainReport_DispatchNote {
            get {
                return ResourceManager.GetString("Report_MainReport_DispatchNote", resourceCulture);
            }
        }
    }
}
