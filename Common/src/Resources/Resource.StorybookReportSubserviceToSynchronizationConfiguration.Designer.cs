namespace Common.Resources {
    public partial class Resource {
        
        public static string StorybookReportSubservice_Title {
            get {
                return ResourceManager.GetString("StorybookReportSubservice_Title", resourceCulture);
            }
        }
        
        public static string StorybookReportSubservice_ToName {
            get {
                return ResourceManager.GetString("StorybookReportSubservice_ToName", resourceCulture);
            }
        }
        
        public static string StorybookReportSubservice_TypeName {
            get {
                return ResourceManager.GetString("StorybookReportSubservice_TypeName", resourceCulture);
            }
        }
        
        public static string StorybookUnlockJokerEvent_EventIsNotJoker {
            get {
                return ResourceManager.GetString("StorybookUnlockJokerEvent_EventIsNotJoker", resourceCulture);
            }
        }
        
        public static string StorybookUnlockJokerEvent_MessageIsNotJoker {
            get {
                return ResourceManager.GetString("StorybookUnlockJokerEvent_MessageIsNotJoker", resourceCulture);
            }
        }
        
        public static string StorybookUpdateMessageStatus_MesageWasNotSent {
            get {
                return ResourceManager.GetString("StorybookUpdateMessageStatus_MesageWasNotSent", resourceCulture);
            }
        }
        
        public static string Streaming_Disabled_TM_Error {
            get {
                return ResourceManager.GetString("Streaming_Disabled_TM_Error", resourceCulture);
            }
        }
        
        public static string StreamingRequest_Accepted {
            get {
                return ResourceManager.GetString("StreamingRequest_Accepted", resourceCulture);
            }
        }
        
        public static string StreamingRequest_Ask {
            get {
                return ResourceManager.GetString("StreamingRequest_Ask", resourceCulture);
            }
        }
        
        public static string StreamingRequest_Canceled {
            get {
                return ResourceManager.GetString("StreamingRequest_Canceled", resourceCulture);
            }
        }
        
        public static string StreamingRequest_Decline {
            get {
                return ResourceManager.GetString("StreamingRequest_Decline", resourceCulture);
            }
        }
        
        public static string StreamingRequest_Declined {
            get {
                return ResourceManager.GetString("StreamingRequest_Declined", resourceCulture);
            }
        }
        
        public static string StreamingRequest_ExpiredReceiver {
            get {
                return ResourceManager.GetString("StreamingRequest_ExpiredReceiver", resourceCulture);
            }
        }
        
        public static string StreamingRequest_ExpiredSender {
            get {
                return ResourceManager.GetString("StreamingRequest_ExpiredSender", resourceCulture);
            }
        }
        
        public static string StreamingRequest_InsufficientPermission {
            get {
                return ResourceManager.GetString("StreamingRequest_InsufficientPermission", resourceCulture);
            }
        }
        
        public static string StreamingRequest_NobodyIsEditing {
            get {
                return ResourceManager.GetString("StreamingRequest_NobodyIsEditing", resourceCulture);
            }
        }
        
        public static string StreamingRequest_ReceiverDialogMessage1 {
            get {
                return ResourceManager.GetString("StreamingRequest_ReceiverDialogMessage1", resourceCulture);
            }
        }
        
        public static string StreamingRequest_ReceiverDialogMessage2 {
            get {
                return ResourceManager.GetString("StreamingRequest_ReceiverDialogMessage2", resourceCulture);
            }
        }
        
        public static string StreamingRequest_RequestConfirmationDialogTitle {
            get {
                return ResourceManager.GetString("StreamingRequest_RequestConfirmationDialogTitle", resourceCulture);
            }
        }
        
        public static string StreamingRequest_RequestDialogTitle {
            get {
                return ResourceManager.GetString("StreamingRequest_RequestDialogTitle", resourceCulture);
            }
        }
        
        public static string StreamingRequest_SenderDialogMessage1 {
            get {
                return ResourceManager.GetString("StreamingRequest_SenderDialogMessage1", resourceCulture);
            }
        }
        
        public static string StreamingRequest_SenderDialogMessage2 {
            get {
                return ResourceManager.GetString("StreamingRequest_SenderDialogMessage2", resourceCulture);
            }
        }
        
        public static string StreamingRequest_SenderDialogMessage3 {
            get {
                return ResourceManager.GetString("StreamingRequest_SenderDialogMessage3", resourceCulture);
            }
        }
        
        public static string StreamingRequest_Stream {
            get {
                return ResourceManager.GetString("StreamingRequest_Stream", resourceCulture);
            }
        }
        
        public static string StreamingRequest_UnexpectedError {
            get {
                return ResourceManager.GetString("StreamingRequest_UnexpectedError", resourceCulture);
            }
        }
        
        public static string StreamingRequest_YouAreEditing {
            get {
                return ResourceManager.GetString("StreamingRequest_YouAreEditing", resourceCulture);
            }
        }
        
        public static string StructureChange_LabelTitle {
            get {
                return ResourceManager.GetString("StructureChange_LabelTitle", resourceCulture);
            }
        }
        
        public static string StructureChangeMessageDefaultTemplate {
            get {
                return ResourceManager.GetString("StructureChangeMessageDefaultTemplate", resourceCulture);
            }
        }
        
        public static string StructureChangeMessageTemplateWhenMergeOrSubsector {
            get {
                return ResourceManager.GetString("StructureChangeMessageTemplateWhenMergeOrSubsector", resourceCulture);
            }
        }
        
        public static string Supplier_Address {
            get {
                return ResourceManager.GetString("Supplier_Address", resourceCulture);
            }
        }
        
        public static string Supplier_AddTitle {
            get {
                return ResourceManager.GetString("Supplier_AddTitle", resourceCulture);
            }
        }
        
        public static string Supplier_ContactPerson {
            get {
                return ResourceManager.GetString("Supplier_ContactPerson", resourceCulture);
            }
        }
        
        public static string Supplier_DeleteConfirmation {
            get {
                return ResourceManager.GetString("Supplier_DeleteConfirmation", resourceCulture);
            }
        }
        
        public static string Supplier_DeleteTitle {
            get {
                return ResourceManager.GetString("Supplier_DeleteTitle", resourceCulture);
            }
        }
        
        public static string Supplier_Directory {
            get {
                return ResourceManager.GetString("Supplier_Directory", resourceCulture);
            }
        }
        
        public static string Supplier_EditTitle {
            get {
                return ResourceManager.GetString("Supplier_EditTitle", resourceCulture);
            }
        }
        
        public static string Supplier_Email {
            get {
                return ResourceManager.GetString("Supplier_Email", resourceCulture);
            }
        }
        
        public static string Supplier_Name {
            get {
                return ResourceManager.GetString("Supplier_Name", resourceCulture);
            }
        }
        
        public static string Supplier_Notes {
            get {
                return ResourceManager.GetString("Supplier_Notes", resourceCulture);
            }
        }
        
        public static string Supplier_PhoneNumber {
            get {
                return ResourceManager.GetString("Supplier_PhoneNumber", resourceCulture);
            }
        }
        
        public static string SwitchCameraForBranemexLiveStream_Error {
            get {
                return ResourceManager.GetString("SwitchCameraForBranemexLiveStream_Error", resourceCulture);
            }
        }
        
        public static string Symbol_Category {
            get {
                return ResourceManager.GetString("Symbol_Category", resourceCulture);
            }
        }
        
        public static string Symbol_Deactivated {
            get {
                return ResourceManager.GetString("Symbol_Deactivated", resourceCulture);
            }
        }
        
        public static string Symbol_Information {
            get {
                return ResourceManager.GetString("Symbol_Information", resourceCulture);
            }
        }
        
        public static string Symbol_IsInUse {
            get {
                return ResourceManager.GetString("Symbol_IsInUse", resourceCulture);
            }
        }
        
        public static string Symbol_Name {
            get {
                return ResourceManager.GetString("Symbol_Name", resourceCulture);
            }
        }
        
        public static string Symbol_Select_Category {
            get {
                return ResourceManager.GetString("Symbol_Select_Category", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_Category {
            get {
                return ResourceManager.GetString("SymbolBuilder_Category", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_ImportStyles {
            get {
                return ResourceManager.GetString("SymbolBuilder_ImportStyles", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_ImportStylesFinished {
            get {
                return ResourceManager.GetString("SymbolBuilder_ImportStylesFinished", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_ImportStylesStarted {
            get {
                return ResourceManager.GetString("SymbolBuilder_ImportStylesStarted", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_NameIsRequired {
            get {
                return ResourceManager.GetString("SymbolBuilder_NameIsRequired", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_RegeneratePreviews {
            get {
                return ResourceManager.GetString("SymbolBuilder_RegeneratePreviews", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_RegeneratingPreviewsFinished {
            get {
                return ResourceManager.GetString("SymbolBuilder_RegeneratingPreviewsFinished", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_RegeneratingPreviewsStarted {
            get {
                return ResourceManager.GetString("SymbolBuilder_RegeneratingPreviewsStarted", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_SomeInUse {
            get {
                return ResourceManager.GetString("SymbolBuilder_SomeInUse", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_SymbolType {
            get {
                return ResourceManager.GetString("SymbolBuilder_SymbolType", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_TXTLO {
            get {
                return ResourceManager.GetString("SymbolBuilder_TXTLO", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_TXTLU {
            get {
                return ResourceManager.GetString("SymbolBuilder_TXTLU", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_TXTMitte {
            get {
                return ResourceManager.GetString("SymbolBuilder_TXTMitte", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_TXTOben {
            get {
                return ResourceManager.GetString("SymbolBuilder_TXTOben", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_TXTRO {
            get {
                return ResourceManager.GetString("SymbolBuilder_TXTRO", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_TXTRU {
            get {
                return ResourceManager.GetString("SymbolBuilder_TXTRU", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_TXTUnten {
            get {
                return ResourceManager.GetString("SymbolBuilder_TXTUnten", resourceCulture);
            }
        }
        
        public static string SymbolBuilder_UpdateConnectedEntitiesMessage {
            get {
                return ResourceManager.GetString("SymbolBuilder_UpdateConnectedEntitiesMessage", resourceCulture);
            }
        }
        
        public static string SymbolDeleteDialog_AreYouSure {
            get {
                return ResourceManager.GetString("SymbolDeleteDialog_AreYouSure", resourceCulture);
            }
        }
        
        public static string SymbolMapDialog_JustSymbols {
            get {
                return ResourceManager.GetString("SymbolMapDialog_JustSymbols", resourceCulture);
            }
        }
        
        public static string SymbolPicker_InMission {
            get {
                return ResourceManager.GetString("SymbolPicker_InMission", resourceCulture);
            }
        }
        
        public static string SymbolPicker_Library {
            get {
                return ResourceManager.GetString("SymbolPicker_Library", resourceCulture);
            }
        }
        
        public static string SymbolPicker_Preconfigured {
            get {
                return ResourceManager.GetString("SymbolPicker_Preconfigured", resourceCulture);
            }
        }
        
        public static string SymbolPicker_Search {
            get {
                return ResourceManager.GetString("SymbolPicker_Search", resourceCulture);
            }
        }
        
        public static string SymbolPicker_SelectSymbol {
            get {
                return ResourceManager.GetString("SymbolPicker_SelectSymbol", resourceCulture);
            }
        }
        
        public static string SymbolSelect_SymbolCategory {
            get {
                return ResourceManager.GetString("SymbolSelect_SymbolCategory", resourceCulture);
            }
        }
        
        public static string SymbolSelector_SelectIcon {
            get {
                return ResourceManager.GetString("SymbolSelector_SelectIcon", resourceCulture);
            }
        }
        
        public static string SymbolsMapDialog_Search {
            get {
                return ResourceManager.GetString("SymbolsMapDialog_Search", resourceCulture);
            }
        }
        
        public static string SymbolsMapDialog_SymbolGroup {
            get {
                return ResourceManager.GetString("SymbolsMapDialog_SymbolGroup", resourceCulture);
            }
        }
        
        public static string SymbolsMapDialog_Title {
            get {
                return ResourceManager.GetString("SymbolsMapDialog_Title", resourceCulture);
            }
        }
        
        public static string SynchronizationClient_ClientLostAccessToDepartment {
            get {
                return ResourceManager.GetString("SynchronizationClient_ClientLostAccessToDepartment", resourceCulture);
            }
        }
        
        public static string SynchronizationClient_UnavailableScreen {
            get {
                return ResourceManager.GetString("SynchronizationClient_UnavailableScreen", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_Active {
            get {
                return ResourceManager.GetString("SynchronizationClients_Active", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_Add_Title {
            get {
                return ResourceManager.GetString("SynchronizationClients_Add_Title", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_AllowELSMissionsSynchronization {
            get {
                return ResourceManager.GetString("SynchronizationClients_AllowELSMissionsSynchronization", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_CannotDeleteActiveClient {
            get {
                return ResourceManager.GetString("SynchronizationClients_CannotDeleteActiveClient", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ChannleUnavailable {
            get {
                return ResourceManager.GetString("SynchronizationClients_ChannleUnavailable", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ClientExist {
            get {
                return ResourceManager.GetString("SynchronizationClients_ClientExist", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ClientName {
            get {
                return ResourceManager.GetString("SynchronizationClients_ClientName", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ClientRegisteringNotAllowed {
            get {
                return ResourceManager.GetString("SynchronizationClients_ClientRegisteringNotAllowed", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ConnectionNotAvailable {
            get {
                return ResourceManager.GetString("SynchronizationClients_ConnectionNotAvailable", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_CustomSynchronization {
            get {
                return ResourceManager.GetString("SynchronizationClients_CustomSynchronization", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_Edit_Title {
            get {
                return ResourceManager.GetString("SynchronizationClients_Edit_Title", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_FullSynchronization {
            get {
                return ResourceManager.GetString("SynchronizationClients_FullSynchronization", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_Name_ShouldBeUnique {
            get {
                return ResourceManager.GetString("SynchronizationClients_Name_ShouldBeUnique", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_Offline {
            get {
                return ResourceManager.GetString("SynchronizationClients_Offline", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_OnlyActiveMissionSynchronization {
            get {
                return ResourceManager.GetString("SynchronizationClients_OnlyActiveMissionSynchronization", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_RegisterDialog_Title {
            get {
                return ResourceManager.GetString("SynchronizationClients_RegisterDialog_Title", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_resetClient {
            get {
                return ResourceManager.GetString("SynchronizationClients_resetClient", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ResetClientMessage {
            get {
                return ResourceManager.GetString("SynchronizationClients_ResetClientMessage", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ResetMode {
            get {
                return ResourceManager.GetString("SynchronizationClients_ResetMode", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_Select_Deselect_All {
            get {
                return ResourceManager.GetString("SynchronizationClients_Select_Deselect_All", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_ShowMissions {
            get {
                return ResourceManager.GetString("SynchronizationClients_ShowMissions", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_UseDepartmentMissionAccess {
            get {
                return ResourceManager.GetString("SynchronizationClients_UseDepartmentMissionAccess", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_VersionNumber {
            get {
                return ResourceManager.GetString("SynchronizationClients_VersionNumber", resourceCulture);
            }
        }
        
        public static string SynchronizationClients_VersionNumberError {
            get {
                return ResourceManager.GetString("SynchronizationClients_VersionNumberError", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_ActiveUsers {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_ActiveUsers", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_DBState {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_DBState", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_Departments {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_Departments", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_Guid {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_Guid", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_IsActive {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_IsActive", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_IsOffline {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_IsOffline", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_LastActivityDate {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_LastActivityDate", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_Name {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_Name", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_NumberOfClientEvents {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_NumberOfClientEvents", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_NumberOfMasterEvents {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_NumberOfMasterEvents", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_OldVersion {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_OldVersion", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_VersionNumber {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_VersionNumber", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsList_VersionsCompatible {
            get {
                return ResourceManager.GetString("SynchronizationClientsList_VersionsCompatible", resourceCulture);
            }
        }
        
        public static string SynchronizationClientsMissions_MissionsList {
            get {
                return ResourceManager.GetString("SynchronizationClientsMissions_MissionsList", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ClearSynchronizationQueuesButtonTitle {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ClearSynchronizationQueuesButtonTitle", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ClearSynchronizationQueuesConfirmationMessage {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ClearSynchronizationQueuesConfirmationMessage", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ClearSynchronizationQueuesDialogTitle {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ClearSynchronizationQueuesDialogTitle", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_Client {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_Client", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ClientName {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ClientName", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ConnectionFailure {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ConnectionFailure", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ConnectionSuccess {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ConnectionSuccess", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_DialogTitle {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_DialogTitle", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_DisabledSynchronizationWarning {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_DisabledSynchronizationWarning", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_Failure {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_Failure", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_GenerateSslServerConfFile {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_GenerateSslServerConfFile", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_InvalidPropertyValueError {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_InvalidPropertyValueError", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_IsSTOMP {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_IsSTOMP", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ManagementPassword {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ManagementPassword", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ManagementUrl {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ManagementUrl", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ManagementUsername {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ManagementUsername", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_Master {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_Master", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_MasterPassword {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_MasterPassword", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_MasterSite {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_MasterSite", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_MasterUrl {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_MasterUrl", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_MasterUrlFormatError {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_MasterUrlFormatError", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_MasterUsername {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_MasterUsername", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_NoSynchronizationInfo {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_NoSynchronizationInfo", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_OfflineInterval {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_OfflineInterval", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_OfflineTimeout {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_OfflineTimeout", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_Port {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_Port", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_QueuePassword {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_QueuePassword", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_QueueUrl {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_QueueUrl", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_QueueUrlFormatError {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_QueueUrlFormatError", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_QueueUsername {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_QueueUsername", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ResetClientDialogTitle {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ResetClientDialogTitle", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ResetMasterSynchronization_InvalidSynchronizationRole {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ResetMasterSynchronization_InvalidSynchronizationRole", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ResetMasterSynchronization_ResetInProgress {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ResetMasterSynchronization_ResetInProgress", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ResetMasterSynchronization_Success {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ResetMasterSynchronization_Success", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ResetMasterSynchronizationButtonTitle {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ResetMasterSynchronizationButtonTitle", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ResetMasterSynchronizationConfirmationMessage {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ResetMasterSynchronizationConfirmationMessage", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_ResetMasterSynchronizationDialogTitle {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_ResetMasterSynchronizationDialogTitle", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_RoleChangeError {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_RoleChangeError", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SavedWithConnectionError {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SavedWithConnectionError", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslCertificate {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslCertificate", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslCertificatePassword {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslCertificatePassword", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslCertificatePasswordTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslCertificatePasswordTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslCertificateServerName {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslCertificateServerName", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslCertificateServerNameTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslCertificateServerNameTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslCertificateTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslCertificateTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslConnectionConfigurationNotePartOne {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslConnectionConfigurationNotePartOne", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslConnectionConfigurationNotePartTwo {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslConnectionConfigurationNotePartTwo", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslConnectionConfigurationNotePartTwo1 {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslConnectionConfigurationNotePartTwo1", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslPort {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslPort", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslPortTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslPortTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCaCertificate {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCaCertificate", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCaCertificateTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCaCertificateTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCertificate {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCertificate", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCertificateKey {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCertificateKey", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCertificateKeyPassword {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCertificateKeyPassword", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCertificateKeyPasswordTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCertificateKeyPasswordTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCertificateKeyTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCertificateKeyTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SslServerCertificateTooltip {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SslServerCertificateTooltip", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_Success {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_Success", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SynchronizationDisabled {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SynchronizationDisabled", resourceCulture);
            }
        }
        
        public static string SynchronizationConfiguration_SynchronizationNotPossibleError {
            get {
                return ResourceManager.GetString("SynchronizationConfiguration_SynchronizationNotPossibleError", resourceCulture);
            }
        }
    }
}
