namespace Common.Resources {
    public partial class Resource {
        
        public static string SynchronizationConfiguration_SynchronizationRole {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SynchronizationRole", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_TestConnection {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_TestConnection", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_VirtualHost {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_VirtualHost", resourceCulture);
            }
        }
        
        public static string SynchronizationInformationModal_ConnectedToClient {
            get {
                return ResourceManager.GetString("SynchronizationInformationModal_ConnectedToClient", resourceCulture);
            }
        }
        
        public static string SynchronizationInformationModal_ConnectedToMaster {
            get {
                return ResourceManager.GetString("SynchronizationInformationModal_ConnectedToMaster", resourceCulture);
            }
        }
        
        public static string SynchronizationInformationModal_Title {
            get {
                return ResourceManager.GetString("SynchronizationInformationModal_Title", resourceCulture);
            }
        }
        
        public static string SynchronizationRoleEnum_Client {
            get {
                return ResourceManager.GetString("SynchronizationRoleEnum_Client", resourceCulture);
            }
        }
        
        public static string SynchronizationRoleEnum_Master {
            get {
                return ResourceManager.GetString("SynchronizationRoleEnum_Master", resourceCulture);
            }
        }
        
        public static string SynchronizationRoleEnum_NoSynchronization {
            get {
                return ResourceManager.GetString("SynchronizationRoleEnum_NoSynchronization", resourceCulture);
            }
        }
        
        public static string SystemLandmarkObjectTypeEnum_Hospital {
            get {
                return ResourceManager.GetString("SystemLandmarkObjectTypeEnum_Hospital", resourceCulture);
            }
        }
        
        public static string SystemLandmarkObjectTypeEnum_None {
            get {
                return ResourceManager.GetString("SystemLandmarkObjectTypeEnum_None", resourceCulture);
            }
        }
        
        public static string SystemLandmarkObjectTypeEnum_Other {
            get {
                return ResourceManager.GetString("SystemLandmarkObjectTypeEnum_Other", resourceCulture);
            }
        }
        
        public static string SystemLandmarkObjectTypeEnum_Station {
            get {
                return ResourceManager.GetString("SystemLandmarkObjectTypeEnum_Station", resourceCulture);
            }
        }
        
        public static string TablePagination_Of {
            get {
                return ResourceManager.GetString("TablePagination_Of", resourceCulture);
            }
        }
        
        public static string TablePagination_RowsPerPage {
            get {
                return ResourceManager.GetString("TablePagination_RowsPerPage", resourceCulture);
            }
        }
        
        public static string TacticalMapView_LayerFailed {
            get {
                return ResourceManager.GetString("TacticalMapView_LayerFailed", resourceCulture);
            }
        }
        
        public static string TacticalMapView_LayerManagementLabel {
            get {
                return ResourceManager.GetString("TacticalMapView_LayerManagementLabel", resourceCulture);
            }
        }
        
        public static string TacticalMapView_Layers_NoSector {
            get {
                return ResourceManager.GetString("TacticalMapView_Layers_NoSector", resourceCulture);
            }
        }
        
        public static string TacticalMapView_Layers_NoStaging {
            get {
                return ResourceManager.GetString("TacticalMapView_Layers_NoStaging", resourceCulture);
            }
        }
        
        public static string TacticalMapView_Layers_ResourceManagement {
            get {
                return ResourceManager.GetString("TacticalMapView_Layers_ResourceManagement", resourceCulture);
            }
        }
        
        public static string TacticalMovie_PauseLabel {
            get {
                return ResourceManager.GetString("TacticalMovie_PauseLabel", resourceCulture);
            }
        }
        
        public static string TacticalMovie_PlayLabel {
            get {
                return ResourceManager.GetString("TacticalMovie_PlayLabel", resourceCulture);
            }
        }
        
        public static string TacticalMovie_RepeatLabel {
            get {
                return ResourceManager.GetString("TacticalMovie_RepeatLabel", resourceCulture);
            }
        }
        
        public static string TacticalMovie_SpeedLabel {
            get {
                return ResourceManager.GetString("TacticalMovie_SpeedLabel", resourceCulture);
            }
        }
        
        public static string TacticalMovieSpeed_Fast {
            get {
                return ResourceManager.GetString("TacticalMovieSpeed_Fast", resourceCulture);
            }
        }
        
        public static string TacticalMovieSpeed_Normal {
            get {
                return ResourceManager.GetString("TacticalMovieSpeed_Normal", resourceCulture);
            }
        }
        
        public static string TacticalMovieSpeed_Steps {
            get {
                return ResourceManager.GetString("TacticalMovieSpeed_Steps", resourceCulture);
            }
        }
        
        public static string TacticalMovieSpeed_SuperDuperSpeed {
            get {
                return ResourceManager.GetString("TacticalMovieSpeed_SuperDuperSpeed", resourceCulture);
            }
        }
        
        public static string TacticalMovieSpeed_SuperSpeed {
            get {
                return ResourceManager.GetString("TacticalMovieSpeed_SuperSpeed", resourceCulture);
            }
        }
        
        public static string TakeOverDialog_Ask {
            get {
                return ResourceManager.GetString("TakeOverDialog_Ask", resourceCulture);
            }
        }
        
        public static string TakeoverDialog_Content1 {
            get {
                return ResourceManager.GetString("TakeoverDialog_Content1", resourceCulture);
            }
        }
        
        public static string TakeoverDialog_Content2 {
            get {
                return ResourceManager.GetString("TakeoverDialog_Content2", resourceCulture);
            }
        }
        
        public static string TakeoverDialog_TakoverMap {
            get {
                return ResourceManager.GetString("TakeoverDialog_TakoverMap", resourceCulture);
            }
        }
        
        public static string TaskForm_Completed {
            get {
                return ResourceManager.GetString("TaskForm_Completed", resourceCulture);
            }
        }
        
        public static string TaskForm_Forward {
            get {
                return ResourceManager.GetString("TaskForm_Forward", resourceCulture);
            }
        }
        
        public static string TaskForm_From {
            get {
                return ResourceManager.GetString("TaskForm_From", resourceCulture);
            }
        }
        
        public static string TaskForm_InProgress {
            get {
                return ResourceManager.GetString("TaskForm_InProgress", resourceCulture);
            }
        }
        
        public static string TaskForm_MarkAsNoted {
            get {
                return ResourceManager.GetString("TaskForm_MarkAsNoted", resourceCulture);
            }
        }
        
        public static string TaskForm_MissionId {
            get {
                return ResourceManager.GetString("TaskForm_MissionId", resourceCulture);
            }
        }
        
        public static string TaskForm_MissionYearId {
            get {
                return ResourceManager.GetString("TaskForm_MissionYearId", resourceCulture);
            }
        }
        
        public static string TaskForm_To {
            get {
                return ResourceManager.GetString("TaskForm_To", resourceCulture);
            }
        }
        
        public static string TaskForm_Transport {
            get {
                return ResourceManager.GetString("TaskForm_Transport", resourceCulture);
            }
        }
        
        public static string TasksView_DiaryLabel {
            get {
                return ResourceManager.GetString("TasksView_DiaryLabel", resourceCulture);
            }
        }
        
        public static string TaskView_From {
            get {
                return ResourceManager.GetString("TaskView_From", resourceCulture);
            }
        }
        
        public static string TaskView_To {
            get {
                return ResourceManager.GetString("TaskView_To", resourceCulture);
            }
        }
        
        public static string TelemetryMessage_Text {
            get {
                return ResourceManager.GetString("TelemetryMessage_Text", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_AlarmDetailsLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_AlarmDetailsLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_BasicInformationLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_BasicInformationLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_CountyLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_CountyLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_DailyMissionTimeLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_DailyMissionTimeLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_DefinitionLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_DefinitionLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_Description {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_Description", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_KeywordLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_KeywordLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_LabelMaxTimeArmy {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_LabelMaxTimeArmy", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_LabelMaxTimeEms {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_LabelMaxTimeEms", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_LabelMaxTimeFire {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_LabelMaxTimeFire", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_LabelMaxTimeOther {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_LabelMaxTimeOther", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_LabelMaxTimePolice {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_LabelMaxTimePolice", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_LabelMaxTimeUsar {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_LabelMaxTimeUsar", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_LocalizationLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_LocalizationLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_RunTemplateLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_RunTemplateLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_StartDateAndDurationLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_StartDateAndDurationLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_StartDateLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_StartDateLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_StartDayLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_StartDayLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_StartTimeLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_StartTimeLabel", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_Title {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_Title", resourceCulture);
            }
        }
        
        public static string TemplateDetailsDialog_TotalTimeLabel {
            get {
                return ResourceManager.GetString("TemplateDetailsDialog_TotalTimeLabel", resourceCulture);
            }
        }
        
        public static string TemplateGrid_DeleteConfirmation {
            get {
                return ResourceManager.GetString("TemplateGrid_DeleteConfirmation", resourceCulture);
            }
        }
        
        public static string TemplateGrid_DeleteConfirmationMultipleMissions {
            get {
                return ResourceManager.GetString("TemplateGrid_DeleteConfirmationMultipleMissions", resourceCulture);
            }
        }
        
        public static string TemplateList_CreatedAt {
            get {
                return ResourceManager.GetString("TemplateList_CreatedAt", resourceCulture);
            }
        }
        
        public static string TemplateList_Creator {
            get {
                return ResourceManager.GetString("TemplateList_Creator", resourceCulture);
            }
        }
        
        public static string TemplateList_LastModifiedAt {
            get {
                return ResourceManager.GetString("TemplateList_LastModifiedAt", resourceCulture);
            }
        }
        
        public static string TemplateList_TemplateCreated_Failed {
            get {
                return ResourceManager.GetString("TemplateList_TemplateCreated_Failed", resourceCulture);
            }
        }
        
        public static string TemplateList_TemplateSuccessfullyCreated_Message {
            get {
                return ResourceManager.GetString("TemplateList_TemplateSuccessfullyCreated_Message", resourceCulture);
            }
        }
        
        public static string TemplateList_TemplateSuccessfullyCreated_Title {
            get {
                return ResourceManager.GetString("TemplateList_TemplateSuccessfullyCreated_Title", resourceCulture);
            }
        }
        
        public static string TemplatesListTopMenu_AddTemplate {
            get {
                return ResourceManager.GetString("TemplatesListTopMenu_AddTemplate", resourceCulture);
            }
        }
        
        public static string TemplatesListTopMenu_DuplicateTemplate {
            get {
                return ResourceManager.GetString("TemplatesListTopMenu_DuplicateTemplate", resourceCulture);
            }
        }
        
        public static string TemplatesListTopMenu_EditTemplate {
            get {
                return ResourceManager.GetString("TemplatesListTopMenu_EditTemplate", resourceCulture);
            }
        }
        
        public static string TemplatesListTopMenu_StartTemplate {
            get {
                return ResourceManager.GetString("TemplatesListTopMenu_StartTemplate", resourceCulture);
            }
        }
        
        public static string TestConnection_CannotConnect {
            get {
                return ResourceManager.GetString("TestConnection_CannotConnect", resourceCulture);
            }
        }
        
        public static string TestConnection_ConnectionFailed {
            get {
                return ResourceManager.GetString("TestConnection_ConnectionFailed", resourceCulture);
            }
        }
        
        public static string TestConnection_Fail {
            get {
                return ResourceManager.GetString("TestConnection_Fail", resourceCulture);
            }
        }
        
        public static string TestConnection_InvalidCredentials {
            get {
                return ResourceManager.GetString("TestConnection_InvalidCredentials", resourceCulture);
            }
        }
        
        public static string TestConnection_InvalidPort {
            get {
                return ResourceManager.GetString("TestConnection_InvalidPort", resourceCulture);
            }
        }
        
        public static string TestConnection_ServerLocked {
            get {
                return ResourceManager.GetString("TestConnection_ServerLocked", resourceCulture);
            }
        }
        
        public static string TestConnection_ServerNotAvailable {
            get {
                return ResourceManager.GetString("TestConnection_ServerNotAvailable", resourceCulture);
            }
        }
        
        public static string TestConnection_ServerNotFound {
            get {
                return ResourceManager.GetString("TestConnection_ServerNotFound", resourceCulture);
            }
        }
        
        public static string TestConnection_Success {
            get {
                return ResourceManager.GetString("TestConnection_Success", resourceCulture);
            }
        }
        
        public static string TextMapDialog_SymbolTextLabel {
            get {
                return ResourceManager.GetString("TextMapDialog_SymbolTextLabel", resourceCulture);
            }
        }
        
        public static string TextMapDialog_Title {
            get {
                return ResourceManager.GetString("TextMapDialog_Title", resourceCulture);
            }
        }
        
        public static string Timeline_AllDays {
            get {
                return ResourceManager.GetString("Timeline_AllDays", resourceCulture);
            }
        }
        
        public static string Timeline_CurrentTime {
            get {
                return ResourceManager.GetString("Timeline_CurrentTime", resourceCulture);
            }
        }
        
        public static string Timeline_Day {
            get {
                return ResourceManager.GetString("Timeline_Day", resourceCulture);
            }
        }
        
        public static string Timeline_Item_Duration {
            get {
                return ResourceManager.GetString("Timeline_Item_Duration", resourceCulture);
            }
        }
        
        public static string Timeline_Item_EndTime {
            get {
                return ResourceManager.GetString("Timeline_Item_EndTime", resourceCulture);
            }
        }
        
        public static string Timeline_Item_Number {
            get {
                return ResourceManager.GetString("Timeline_Item_Number", resourceCulture);
            }
        }
        
        public static string Timeline_Item_StartTime {
            get {
                return ResourceManager.GetString("Timeline_Item_StartTime", resourceCulture);
            }
        }
        
        public static string Timeline_Item_Text {
            get {
                return ResourceManager.GetString("Timeline_Item_Text", resourceCulture);
            }
        }
        
        public static string Timeline_Item_Type {
            get {
                return ResourceManager.GetString("Timeline_Item_Type", resourceCulture);
            }
        }
        
        public static string Timeline_JumpToNow {
            get {
                return ResourceManager.GetString("Timeline_JumpToNow", resourceCulture);
            }
        }
        
        public static string Timeline_Loading {
            get {
                return ResourceManager.GetString("Timeline_Loading", resourceCulture);
            }
        }
        
        public static string Timeline_NothingToVisualize {
            get {
                return ResourceManager.GetString("Timeline_NothingToVisualize", resourceCulture);
            }
        }
        
        public static string Timeline_PopupError {
            get {
                return ResourceManager.GetString("Timeline_PopupError", resourceCulture);
            }
        }
        
        public static string Timeline_TimeSelector_Day {
            get {
                return ResourceManager.GetString("Timeline_TimeSelector_Day", resourceCulture);
            }
        }
        
        public static string Timeline_TimeSelector_Time {
            get {
                return ResourceManager.GetString("Timeline_TimeSelector_Time", resourceCulture);
            }
        }
        
        public static string TimelineEvent_EndDateLabel {
            get {
                return ResourceManager.GetString("TimelineEvent_EndDateLabel", resourceCulture);
            }
        }
        
        public static string TimelineEvent_StartDateLabel {
            get {
                return ResourceManager.GetString("TimelineEvent_StartDateLabel", resourceCulture);
            }
        }
        
        public static string TimelineEventPopover_DescriptionInputLabel {
            get {
                return ResourceManager.GetString("TimelineEventPopover_DescriptionInputLabel", resourceCulture);
            }
        }
        
        public static string TimelineEventPopover_NameDuplicationError {
            get {
                return ResourceManager.GetString("TimelineEventPopover_NameDuplicationError", resourceCulture);
            }
        }
        
        public static string TimelineEventPopover_NameInputLabel {
            get {
                return ResourceManager.GetString("TimelineEventPopover_NameInputLabel", resourceCulture);
            }
        }
        
        public static string Timestamp {
            get {
                return ResourceManager.GetString("Timestamp", resourceCulture);
            }
        }
        
        public static string Timestamp_Invalid {
            get {
                return ResourceManager.GetString("Timestamp_Invalid", resourceCulture);
            }
        }
        
        public static string TopMenu_Add {
            get {
                return ResourceManager.GetString("TopMenu_Add", resourceCulture);
            }
        }
        
        public static string TopMenu_AddNew {
            get {
                return ResourceManager.GetString("TopMenu_AddNew", resourceCulture);
            }
        }
        
        public static string TopMenu_AddNew_Multiple {
            get {
                return ResourceManager.GetString("TopMenu_AddNew_Multiple", resourceCulture);
            }
        }
        
        public static string TopMenu_AlarmKeywordTitle {
            get {
                return ResourceManager.GetString("TopMenu_AlarmKeywordTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_Cancel {
            get {
                return ResourceManager.GetString("TopMenu_Cancel", resourceCulture);
            }
        }
        
        public static string TopMenu_Clear {
            get {
                return ResourceManager.GetString("TopMenu_Clear", resourceCulture);
            }
        }
        
        public static string TopMenu_CsvExport {
            get {
                return ResourceManager.GetString("TopMenu_CsvExport", resourceCulture);
            }
        }
        
        public static string TopMenu_CsvImport {
            get {
                return ResourceManager.GetString("TopMenu_CsvImport", resourceCulture);
            }
        }
        
        public static string TopMenu_CSVTemplate {
            get {
                return ResourceManager.GetString("TopMenu_CSVTemplate", resourceCulture);
            }
        }
        
        public static string TopMenu_Delete {
            get {
                return ResourceManager.GetString("TopMenu_Delete", resourceCulture);
            }
        }
        
        public static string TopMenu_Edit {
            get {
                return ResourceManager.GetString("TopMenu_Edit", resourceCulture);
            }
        }
        
        public static string TopMenu_ElsTakeOver {
            get {
                return ResourceManager.GetString("TopMenu_ElsTakeOver", resourceCulture);
            }
        }
        
        public static string TopMenu_EnforcementTitle {
            get {
                return ResourceManager.GetString("TopMenu_EnforcementTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_HideDeactivated {
            get {
                return ResourceManager.GetString("TopMenu_HideDeactivated", resourceCulture);
            }
        }
        
        public static string TopMenu_MissionGrid_AddNewMultiple {
            get {
                return ResourceManager.GetString("TopMenu_MissionGrid_AddNewMultiple", resourceCulture);
            }
        }
        
        public static string TopMenu_MsgTaskTitle {
            get {
                return ResourceManager.GetString("TopMenu_MsgTaskTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_Open {
            get {
                return ResourceManager.GetString("TopMenu_Open", resourceCulture);
            }
        }
        
        public static string TopMenu_OrganogramTitle {
            get {
                return ResourceManager.GetString("TopMenu_OrganogramTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_OverviewTitle {
            get {
                return ResourceManager.GetString("TopMenu_OverviewTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_ResourceManagementTitle {
            get {
                return ResourceManager.GetString("TopMenu_ResourceManagementTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_ResourceTypeTitle {
            get {
                return ResourceManager.GetString("TopMenu_ResourceTypeTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_Restore {
            get {
                return ResourceManager.GetString("TopMenu_Restore", resourceCulture);
            }
        }
        
        public static string TopMenu_RestoreToDefault {
            get {
                return ResourceManager.GetString("TopMenu_RestoreToDefault", resourceCulture);
            }
        }
        
        public static string TopMenu_Save {
            get {
                return ResourceManager.GetString("TopMenu_Save", resourceCulture);
            }
        }
        
        public static string TopMenu_ShowAll {
            get {
                return ResourceManager.GetString("TopMenu_ShowAll", resourceCulture);
            }
        }
        
        public static string TopMenu_TacticalMapTitle {
            get {
                return ResourceManager.GetString("TopMenu_TacticalMapTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_UsersTitle {
            get {
                return ResourceManager.GetString("TopMenu_UsersTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_VictimsTitle {
            get {
                return ResourceManager.GetString("TopMenu_VictimsTitle", resourceCulture);
            }
        }
        
        public static string TopMenu_XmImport {
            get {
                return ResourceManager.GetString("TopMenu_XmImport", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_ALL_MESSAGE_CATEGORIES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_ALL_MESSAGE_CATEGORIES", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_ALL_MESSAGE_TYPES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_ALL_MESSAGE_TYPES", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_ALL_RECEIVER_ROLES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_ALL_RECEIVER_ROLES", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_ALL_SENDER_ROLES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_ALL_SENDER_ROLES", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_NO_MESSAGE_CATEGORIES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_NO_MESSAGE_CATEGORIES", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_NO_MESSAGE_TYPES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_NO_MESSAGE_TYPES", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_NO_RECEIVER_ROLES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_NO_RECEIVER_ROLES", resourceCulture);
            }
        }
        
        public static string TRANSLATION_KEY_NO_SENDER_ROLES {
            get {
                return ResourceManager.GetString("TRANSLATION_KEY_NO_SENDER_ROLES", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_Add_Title {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_Add_Title", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_DescriptionLabel {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_DescriptionLabel", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_Edit_Title {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_Edit_Title", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportAddedKeys {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportAddedKeys", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportAddedLabel {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportAddedLabel", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportChangedLabel {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportChangedLabel", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportFailedError {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportFailedError", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportInvalidColumns {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportInvalidColumns", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportMissingTranslation {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportMissingTranslation", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportNoChanges {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportNoChanges", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportNoKeysAdded {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportNoKeysAdded", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_ImportPartialFailure {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_ImportPartialFailure", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_KeywordLabel {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_KeywordLabel", resourceCulture);
            }
        }
        
        public static string TranslationOverwriteDialog_NameLabel {
            get {
                return ResourceManager.GetString("TranslationOverwriteDialog_NameLabel", resourceCulture);
            }
        }
        
        public static string TriageDialog_AssesmentPlace {
            get {
                return ResourceManager.GetString("TriageDialog_AssesmentPlace", resourceCulture);
            }
        }
        
        public static string TriageDialog_Triage {
            get {
                return ResourceManager.GetString("TriageDialog_Triage", resourceCulture);
            }
        }
        
        public static string TriageDialog_WizardButton {
            get {
                return ResourceManager.GetString("TriageDialog_WizardButton", resourceCulture);
            }
        }
        
        public static string TypeOfUser_BranemexApiUser {
            get {
                return ResourceManager.GetString("TypeOfUser_BranemexApiUser", resourceCulture);
            }
        }
        
        public static string TypeOfUser_BranemexConfigurationUser {
            get {
                return ResourceManager.GetString("TypeOfUser_BranemexConfigurationUser", resourceCulture);
            }
        }
        
        public static string TypeOfUser_HostedServiceExecutor {
            get {
                return ResourceManager.GetString("TypeOfUser_HostedServiceExecutor", resourceCulture);
            }
        }
        
        public static string TypeOfUser_MainAdministrator {
            get {
                return ResourceManager.GetString("TypeOfUser_MainAdministrator", resourceCulture);
            }
        }
        
        public static string TypeOfUser_MainUser {
            get {
                return ResourceManager.GetString("TypeOfUser_MainUser", resourceCulture);
            }
        }
        
        public static string TypeOfUser_OnlyImportFromCommandx {
            get {
                return ResourceManager.GetString("TypeOfUser_OnlyImportFromCommandx", resourceCulture);
            }
        }
        
        public static string TypeOfUser_SiteAdministrator {
            get {
                return ResourceManager.GetString("TypeOfUser_SiteAdministrator", resourceCulture);
            }
        }
        
        public static string TypeOfUser_SystemMonitoring {
            get {
                return ResourceManager.GetString("TypeOfUser_SystemMonitoring", resourceCulture);
            }
        }
        
        public static string TypeOfUser_User {
            get {
                return ResourceManager.GetString("TypeOfUser_User", resourceCulture);
            }
        }
        
        public static string Ungroup_MissionResourceId_NotGroupingResource {
            get {
                return ResourceManager.GetString("Ungroup_MissionResourceId_NotGroupingResource", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UrlMapDialog_UrlTextLabel {
            get {
                return ResourceManager.GetString("UrlMapDialog_UrlTextLabel", resourceCulture);
            }
        }
        
        public static string Usar {
            get {
                return ResourceManager.GetString("Usar", resourceCulture);
            }
        }
        
        public static string UserForm_AccountDeactivatedLabel {
            get {
                return ResourceManager.GetString("UserForm_AccountDeactivatedLabel", resourceCulture);
            }
        }
        
        public static string UserForm_ActiveDirectoryLoginLabel {
            get {
                return ResourceManager.GetString("UserForm_ActiveDirectoryLoginLabel", resourceCulture);
            }
        }
        
        public static string UserForm_ActiveDirectoryLoginRequired {
            get {
                return ResourceManager.GetString("UserForm_ActiveDirectoryLoginRequired", resourceCulture);
            }
        }
        
        public static string UserForm_ActiveDirectoryLoginUnique {
            get {
                return ResourceManager.GetString("UserForm_ActiveDirectoryLoginUnique", resourceCulture);
            }
        }
        
        public static string UserForm_AdministratorLabel {
            get {
                return ResourceManager.GetString("UserForm_AdministratorLabel", resourceCulture);
            }
        }
        
        public static string UserForm_AdminTypeRequired {
            get {
                return ResourceManager.GetString("UserForm_AdminTypeRequired", resourceCulture);
            }
        }
        
        public static string UserForm_ArcgisAccountLabel {
            get {
                return ResourceManager.GetString("UserForm_ArcgisAccountLabel", resourceCulture);
            }
        }
        
        public static string UserForm_ArcgisAccountPasswordLabel {
            get {
                return ResourceManager.GetString("UserForm_ArcgisAccountPasswordLabel", resourceCulture);
            }
        }
        
        public static string UserForm_ArcgisAccountUsernameLabel {
            get {
                return ResourceManager.GetString("UserForm_ArcgisAccountUsernameLabel", resourceCulture);
            }
        }
        
        public static string UserForm_ArcgisPasswordRequired {
            get {
                return ResourceManager.GetString("UserForm_ArcgisPasswordRequired", resourceCulture);
            }
        }
    }
}
