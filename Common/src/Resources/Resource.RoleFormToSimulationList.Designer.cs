namespace Common.Resources {
    public partial class Resource {
        
        public static string RoleForm_Name {
            get {
                return ResourceManager.GetString("RoleForm_Name", resourceCulture);
            }
        }
        
        public static string RoleForm_OutboxEmail {
            get {
                return ResourceManager.GetString("RoleForm_OutboxEmail", resourceCulture);
            }
        }
        
        public static string RoleForm_Pop3Email {
            get {
                return ResourceManager.GetString("RoleForm_Pop3Email", resourceCulture);
            }
        }
        
        public static string RoleForm_Pop3Password {
            get {
                return ResourceManager.GetString("RoleForm_Pop3Password", resourceCulture);
            }
        }
        
        public static string RoleForm_Pop3Server {
            get {
                return ResourceManager.GetString("RoleForm_Pop3Server", resourceCulture);
            }
        }
        
        public static string RoleForm_Pop3ServerPort {
            get {
                return ResourceManager.GetString("RoleForm_Pop3ServerPort", resourceCulture);
            }
        }
        
        public static string RoleForm_pop3SSL {
            get {
                return ResourceManager.GetString("RoleForm_pop3SSL", resourceCulture);
            }
        }
        
        public static string RoleForm_Pop3User {
            get {
                return ResourceManager.GetString("RoleForm_Pop3User", resourceCulture);
            }
        }
        
        public static string RoleForm_ResourceTypes {
            get {
                return ResourceManager.GetString("RoleForm_ResourceTypes", resourceCulture);
            }
        }
        
        public static string RoleForm_RightAdd {
            get {
                return ResourceManager.GetString("RoleForm_RightAdd", resourceCulture);
            }
        }
        
        public static string RoleForm_RightAreaOverview {
            get {
                return ResourceManager.GetString("RoleForm_RightAreaOverview", resourceCulture);
            }
        }
        
        public static string RoleForm_RightCanChangeDiaryMode {
            get {
                return ResourceManager.GetString("RoleForm_RightCanChangeDiaryMode", resourceCulture);
            }
        }
        
        public static string RoleForm_RightCanTakeOverMap {
            get {
                return ResourceManager.GetString("RoleForm_RightCanTakeOverMap", resourceCulture);
            }
        }
        
        public static string RoleForm_RightCheck {
            get {
                return ResourceManager.GetString("RoleForm_RightCheck", resourceCulture);
            }
        }
        
        public static string RoleForm_RightCRM {
            get {
                return ResourceManager.GetString("RoleForm_RightCRM", resourceCulture);
            }
        }
        
        public static string RoleForm_RightCrm_TimelinePrint {
            get {
                return ResourceManager.GetString("RoleForm_RightCrm_TimelinePrint", resourceCulture);
            }
        }
        
        public static string RoleForm_RightCrm_TimelineRead {
            get {
                return ResourceManager.GetString("RoleForm_RightCrm_TimelineRead", resourceCulture);
            }
        }
        
        public static string RoleForm_RightCrm_TimelineWrite {
            get {
                return ResourceManager.GetString("RoleForm_RightCrm_TimelineWrite", resourceCulture);
            }
        }
        
        public static string RoleForm_RightDelete {
            get {
                return ResourceManager.GetString("RoleForm_RightDelete", resourceCulture);
            }
        }
        
        public static string RoleForm_RightDocumentArchive {
            get {
                return ResourceManager.GetString("RoleForm_RightDocumentArchive", resourceCulture);
            }
        }
        
        public static string RoleForm_RightExport {
            get {
                return ResourceManager.GetString("RoleForm_RightExport", resourceCulture);
            }
        }
        
        public static string RoleForm_RightHeatmap {
            get {
                return ResourceManager.GetString("RoleForm_RightHeatmap", resourceCulture);
            }
        }
        
        public static string RoleForm_RightImport {
            get {
                return ResourceManager.GetString("RoleForm_RightImport", resourceCulture);
            }
        }
        
        public static string RoleForm_RightIn {
            get {
                return ResourceManager.GetString("RoleForm_RightIn", resourceCulture);
            }
        }
        
        public static string RoleForm_RightIncomingMailMonitoring {
            get {
                return ResourceManager.GetString("RoleForm_RightIncomingMailMonitoring", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectBasicData {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectBasicData", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectContacts {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectContacts", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectDocuments {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectDocuments", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectFireDepartment {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectFireDepartment", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectHazards {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectHazards", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectOverview {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectOverview", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectPreventiveFp {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectPreventiveFp", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLandmarkObjectRescue {
            get {
                return ResourceManager.GetString("RoleForm_RightLandmarkObjectRescue", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLock {
            get {
                return ResourceManager.GetString("RoleForm_RightLock", resourceCulture);
            }
        }
        
        public static string RoleForm_RightLogisticApprove {
            get {
                return ResourceManager.GetString("RoleForm_RightLogisticApprove", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMapViewer {
            get {
                return ResourceManager.GetString("RoleForm_RightMapViewer", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMessageTasks {
            get {
                return ResourceManager.GetString("RoleForm_RightMessageTasks", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMessageTasksAllowedRecipients {
            get {
                return ResourceManager.GetString("RoleForm_RightMessageTasksAllowedRecipients", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMessageTasksInOut {
            get {
                return ResourceManager.GetString("RoleForm_RightMessageTasksInOut", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMission {
            get {
                return ResourceManager.GetString("RoleForm_RightMission", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMissionEls {
            get {
                return ResourceManager.GetString("RoleForm_RightMissionEls", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMissionTemplate {
            get {
                return ResourceManager.GetString("RoleForm_RightMissionTemplate", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMsgRecipientDepartments {
            get {
                return ResourceManager.GetString("RoleForm_RightMsgRecipientDepartments", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMsgRecipientExternalFunctions {
            get {
                return ResourceManager.GetString("RoleForm_RightMsgRecipientExternalFunctions", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMsgRecipientFunctions {
            get {
                return ResourceManager.GetString("RoleForm_RightMsgRecipientFunctions", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMsgRecipientMissionReceivers {
            get {
                return ResourceManager.GetString("RoleForm_RightMsgRecipientMissionReceivers", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMsgRecipientOrganogram {
            get {
                return ResourceManager.GetString("RoleForm_RightMsgRecipientOrganogram", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMsgRecipientReceiverGroups {
            get {
                return ResourceManager.GetString("RoleForm_RightMsgRecipientReceiverGroups", resourceCulture);
            }
        }
        
        public static string RoleForm_RightMsgRecipientResources {
            get {
                return ResourceManager.GetString("RoleForm_RightMsgRecipientResources", resourceCulture);
            }
        }
        
        public static string RoleForm_RightNote {
            get {
                return ResourceManager.GetString("RoleForm_RightNote", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOrganogram {
            get {
                return ResourceManager.GetString("RoleForm_RightOrganogram", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOrganogramTemplate {
            get {
                return ResourceManager.GetString("RoleForm_RightOrganogramTemplate", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOut {
            get {
                return ResourceManager.GetString("RoleForm_RightOut", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOverview {
            get {
                return ResourceManager.GetString("RoleForm_RightOverview", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOverviewFilter {
            get {
                return ResourceManager.GetString("RoleForm_RightOverviewFilter", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOverviewFilterDelete {
            get {
                return ResourceManager.GetString("RoleForm_RightOverviewFilterDelete", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOverviewFilterRead {
            get {
                return ResourceManager.GetString("RoleForm_RightOverviewFilterRead", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOverviewFilterWrite {
            get {
                return ResourceManager.GetString("RoleForm_RightOverviewFilterWrite", resourceCulture);
            }
        }
        
        public static string RoleForm_RightOverviewPause {
            get {
                return ResourceManager.GetString("RoleForm_RightOverviewPause", resourceCulture);
            }
        }
        
        public static string RoleForm_RightPlannedMessage {
            get {
                return ResourceManager.GetString("RoleForm_RightPlannedMessage", resourceCulture);
            }
        }
        
        public static string RoleForm_RightPrint {
            get {
                return ResourceManager.GetString("RoleForm_RightPrint", resourceCulture);
            }
        }
        
        public static string RoleForm_RightRead {
            get {
                return ResourceManager.GetString("RoleForm_RightRead", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagement {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagement", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagementAll {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagementAll", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagementArmy {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagementArmy", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagementEMS {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagementEMS", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagementFire {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagementFire", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagementOther {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagementOther", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagementPolice {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagementPolice", resourceCulture);
            }
        }
        
        public static string RoleForm_RightResourceManagementUsar {
            get {
                return ResourceManager.GetString("RoleForm_RightResourceManagementUsar", resourceCulture);
            }
        }
        
        public static string RoleForm_RightRun {
            get {
                return ResourceManager.GetString("RoleForm_RightRun", resourceCulture);
            }
        }
        
        public static string RoleForm_Rights {
            get {
                return ResourceManager.GetString("RoleForm_Rights", resourceCulture);
            }
        }
        
        public static string RoleForm_RightShare {
            get {
                return ResourceManager.GetString("RoleForm_RightShare", resourceCulture);
            }
        }
        
        public static string RoleForm_RightShiftRead {
            get {
                return ResourceManager.GetString("RoleForm_RightShiftRead", resourceCulture);
            }
        }
        
        public static string RoleForm_RightShiftWrite {
            get {
                return ResourceManager.GetString("RoleForm_RightShiftWrite", resourceCulture);
            }
        }
        
        public static string RoleForm_RightSimulator {
            get {
                return ResourceManager.GetString("RoleForm_RightSimulator", resourceCulture);
            }
        }
        
        public static string RoleForm_RightSimulatorWrite {
            get {
                return ResourceManager.GetString("RoleForm_RightSimulatorWrite", resourceCulture);
            }
        }
        
        public static string RoleForm_RightStream {
            get {
                return ResourceManager.GetString("RoleForm_RightStream", resourceCulture);
            }
        }
        
        public static string RoleForm_RightSublevels {
            get {
                return ResourceManager.GetString("RoleForm_RightSublevels", resourceCulture);
            }
        }
        
        public static string RoleForm_RightTacticalMap {
            get {
                return ResourceManager.GetString("RoleForm_RightTacticalMap", resourceCulture);
            }
        }
        
        public static string RoleForm_RightTakeOver {
            get {
                return ResourceManager.GetString("RoleForm_RightTakeOver", resourceCulture);
            }
        }
        
        public static string RoleForm_RightTelemetry {
            get {
                return ResourceManager.GetString("RoleForm_RightTelemetry", resourceCulture);
            }
        }
        
        public static string RoleForm_RightUnlock {
            get {
                return ResourceManager.GetString("RoleForm_RightUnlock", resourceCulture);
            }
        }
        
        public static string RoleForm_RightUse {
            get {
                return ResourceManager.GetString("RoleForm_RightUse", resourceCulture);
            }
        }
        
        public static string RoleForm_RightVictims {
            get {
                return ResourceManager.GetString("RoleForm_RightVictims", resourceCulture);
            }
        }
        
        public static string RoleForm_RightWrite {
            get {
                return ResourceManager.GetString("RoleForm_RightWrite", resourceCulture);
            }
        }
        
        public static string RoleForm_RightWriteOnlyOwnData {
            get {
                return ResourceManager.GetString("RoleForm_RightWriteOnlyOwnData", resourceCulture);
            }
        }
        
        public static string RoleForm_SessionExpirationThresholdDefault {
            get {
                return ResourceManager.GetString("RoleForm_SessionExpirationThresholdDefault", resourceCulture);
            }
        }
        
        public static string RoleForm_SessionExpirationThresholdInSeconds {
            get {
                return ResourceManager.GetString("RoleForm_SessionExpirationThresholdInSeconds", resourceCulture);
            }
        }
        
        public static string RoleForm_SessionExpirationThresholdNoExpire {
            get {
                return ResourceManager.GetString("RoleForm_SessionExpirationThresholdNoExpire", resourceCulture);
            }
        }
        
        public static string RoleForm_ShortDescription {
            get {
                return ResourceManager.GetString("RoleForm_ShortDescription", resourceCulture);
            }
        }
        
        public static string RoleGrid_Deactivated {
            get {
                return ResourceManager.GetString("RoleGrid_Deactivated", resourceCulture);
            }
        }
        
        public static string RoleGrid_Deactivated1 {
            get {
                return ResourceManager.GetString("RoleGrid_Deactivated1", resourceCulture);
            }
        }
        
        public static string RoleGrid_MailForward {
            get {
                return ResourceManager.GetString("RoleGrid_MailForward", resourceCulture);
            }
        }
        
        public static string RoleGrid_MailForward1 {
            get {
                return ResourceManager.GetString("RoleGrid_MailForward1", resourceCulture);
            }
        }
        
        public static string RoleGrid_Name {
            get {
                return ResourceManager.GetString("RoleGrid_Name", resourceCulture);
            }
        }
        
        public static string RoleGrid_Name1 {
            get {
                return ResourceManager.GetString("RoleGrid_Name1", resourceCulture);
            }
        }
        
        public static string RoleGrid_ShortDescription {
            get {
                return ResourceManager.GetString("RoleGrid_ShortDescription", resourceCulture);
            }
        }
        
        public static string RoleGrid_ShortDescription1 {
            get {
                return ResourceManager.GetString("RoleGrid_ShortDescription1", resourceCulture);
            }
        }
        
        public static string RoleGrid_Type {
            get {
                return ResourceManager.GetString("RoleGrid_Type", resourceCulture);
            }
        }
        
        public static string RoleGrid_Type1 {
            get {
                return ResourceManager.GetString("RoleGrid_Type1", resourceCulture);
            }
        }
        
        public static string RoleRemovalInfo {
            get {
                return ResourceManager.GetString("RoleRemovalInfo", resourceCulture);
            }
        }
        
        public static string RolesBar_RolesButton {
            get {
                return ResourceManager.GetString("RolesBar_RolesButton", resourceCulture);
            }
        }
        
        public static string RoleSubstitutionChanger_SelectRole {
            get {
                return ResourceManager.GetString("RoleSubstitutionChanger_SelectRole", resourceCulture);
            }
        }
        
        public static string SecurityDialog_AnotherSession {
            get {
                return ResourceManager.GetString("SecurityDialog_AnotherSession", resourceCulture);
            }
        }
        
        public static string SecurityModal_Title {
            get {
                return ResourceManager.GetString("SecurityModal_Title", resourceCulture);
            }
        }
        
        public static string SelectMaterials_Dialog_Title {
            get {
                return ResourceManager.GetString("SelectMaterials_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SelectRoleDialog_Select {
            get {
                return ResourceManager.GetString("SelectRoleDialog_Select", resourceCulture);
            }
        }
        
        public static string SelectRoleDialog_SelectRoles {
            get {
                return ResourceManager.GetString("SelectRoleDialog_SelectRoles", resourceCulture);
            }
        }
        
        public static string SelectRoleDialog_SelectRolesMultiMission {
            get {
                return ResourceManager.GetString("SelectRoleDialog_SelectRolesMultiMission", resourceCulture);
            }
        }
        
        public static string SenderName_Invalid {
            get {
                return ResourceManager.GetString("SenderName_Invalid", resourceCulture);
            }
        }
        
        public static string SendReportControl_Receiver {
            get {
                return ResourceManager.GetString("SendReportControl_Receiver", resourceCulture);
            }
        }
        
        public static string SendReportControl_Save {
            get {
                return ResourceManager.GetString("SendReportControl_Save", resourceCulture);
            }
        }
        
        public static string SendReportControl_SaveAndSendMessage {
            get {
                return ResourceManager.GetString("SendReportControl_SaveAndSendMessage", resourceCulture);
            }
        }
        
        public static string SendReportControl_Sender {
            get {
                return ResourceManager.GetString("SendReportControl_Sender", resourceCulture);
            }
        }
        
        public static string SendResourceDispatchMessage_Title {
            get {
                return ResourceManager.GetString("SendResourceDispatchMessage_Title", resourceCulture);
            }
        }
        
        public static string SendStructureChange_Title {
            get {
                return ResourceManager.GetString("SendStructureChange_Title", resourceCulture);
            }
        }
        
        public static string SendVictimReport_Title {
            get {
                return ResourceManager.GetString("SendVictimReport_Title", resourceCulture);
            }
        }
        
        public static string SendVictimTransportReport_Title {
            get {
                return ResourceManager.GetString("SendVictimTransportReport_Title", resourceCulture);
            }
        }
        
        public static string ShareDialog_FullAccess {
            get {
                return ResourceManager.GetString("ShareDialog_FullAccess", resourceCulture);
            }
        }
        
        public static string ShareDialog_FullAccess_Abbr {
            get {
                return ResourceManager.GetString("ShareDialog_FullAccess_Abbr", resourceCulture);
            }
        }
        
        public static string ShiftAddEditPopover_EndDateLabel {
            get {
                return ResourceManager.GetString("ShiftAddEditPopover_EndDateLabel", resourceCulture);
            }
        }
        
        public static string ShiftAddEditPopover_HeaderTitleAdd {
            get {
                return ResourceManager.GetString("ShiftAddEditPopover_HeaderTitleAdd", resourceCulture);
            }
        }
        
        public static string ShiftAddEditPopover_HeaderTitleEdit {
            get {
                return ResourceManager.GetString("ShiftAddEditPopover_HeaderTitleEdit", resourceCulture);
            }
        }
        
        public static string ShiftAddEditPopover_NameInputLabel {
            get {
                return ResourceManager.GetString("ShiftAddEditPopover_NameInputLabel", resourceCulture);
            }
        }
        
        public static string ShiftAddEditPopover_StartDateLabel {
            get {
                return ResourceManager.GetString("ShiftAddEditPopover_StartDateLabel", resourceCulture);
            }
        }
        
        public static string ShiftAddEditPopover_TimeSelectLabel {
            get {
                return ResourceManager.GetString("ShiftAddEditPopover_TimeSelectLabel", resourceCulture);
            }
        }
        
        public static string SideMenu_AboutCommandX {
            get {
                return ResourceManager.GetString("SideMenu_AboutCommandX", resourceCulture);
            }
        }
        
        public static string SideMenu_ControlCenter {
            get {
                return ResourceManager.GetString("SideMenu_ControlCenter", resourceCulture);
            }
        }
        
        public static string SideMenu_CurrentMissionData {
            get {
                return ResourceManager.GetString("SideMenu_CurrentMissionData", resourceCulture);
            }
        }
        
        public static string SideMenu_DayView {
            get {
                return ResourceManager.GetString("SideMenu_DayView", resourceCulture);
            }
        }
        
        public static string SideMenu_NightView {
            get {
                return ResourceManager.GetString("SideMenu_NightView", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_BasicData {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_BasicData", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Contacts {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Contacts", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Documents {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Documents", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Equipment {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Equipment", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_ExternalOrders {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_ExternalOrders", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_FireDepartment {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_FireDepartment", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Hazards {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Hazards", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_History {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_History", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Inventory {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Inventory", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Logistics {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Logistics", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Material_Requests {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Material_Requests", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_OperationPlan {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_OperationPlan", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Overview {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Overview", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_PreventiveFp {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_PreventiveFp", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Rescue {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Rescue", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Suppliers {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Suppliers", resourceCulture);
            }
        }
        
        public static string SideMenu_ObjectManagement_Tasks {
            get {
                return ResourceManager.GetString("SideMenu_ObjectManagement_Tasks", resourceCulture);
            }
        }
        
        public static string SideMenu_OpenNewTab {
            get {
                return ResourceManager.GetString("SideMenu_OpenNewTab", resourceCulture);
            }
        }
        
        public static string SideMenu_Profile {
            get {
                return ResourceManager.GetString("SideMenu_Profile", resourceCulture);
            }
        }
        
        public static string SideMenu_ScreenSettings {
            get {
                return ResourceManager.GetString("SideMenu_ScreenSettings", resourceCulture);
            }
        }
        
        public static string SimpleMessageDialog_UserMessageLabel {
            get {
                return ResourceManager.GetString("SimpleMessageDialog_UserMessageLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_AlarmDetailsLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_AlarmDetailsLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_BasicInformationLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_BasicInformationLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_CountyLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_CountyLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_DailyMissionTimeLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_DailyMissionTimeLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_DefinitionLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_DefinitionLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_Description {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_Description", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_EndDateLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_EndDateLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_HoursLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_HoursLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_HoursTimeLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_HoursTimeLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_KeywordLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_KeywordLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_LabelMaxTimeArmy {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_LabelMaxTimeArmy", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_LabelMaxTimeEms {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_LabelMaxTimeEms", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_LabelMaxTimeFire {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_LabelMaxTimeFire", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_LabelMaxTimeOther {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_LabelMaxTimeOther", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_LabelMaxTimePolice {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_LabelMaxTimePolice", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_LabelMaxTimeUsar {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_LabelMaxTimeUsar", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_LocalizationLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_LocalizationLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_RunSimulationLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_RunSimulationLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_SimulationParentLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_SimulationParentLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_StartDateAndDurationLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_StartDateAndDurationLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_StartDateLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_StartDateLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_StartDayLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_StartDayLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_StartTimeLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_StartTimeLabel", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_Title {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_Title", resourceCulture);
            }
        }
        
        public static string SimulationDetailsDialog_TotalTimeLabel {
            get {
                return ResourceManager.GetString("SimulationDetailsDialog_TotalTimeLabel", resourceCulture);
            }
        }
        
        public static string SimulationItemTypeEnum_Event {
            get {
                return ResourceManager.GetString("SimulationItemTypeEnum_Event", resourceCulture);
            }
        }
        
        public static string SimulationItemTypeEnum_Information {
            get {
                return ResourceManager.GetString("SimulationItemTypeEnum_Information", resourceCulture);
            }
        }
        
        public static string SimulationItemTypeEnum_Message {
            get {
                return ResourceManager.GetString("SimulationItemTypeEnum_Message", resourceCulture);
            }
        }
        
        public static string SimulationItemTypeEnum_Unknown {
            get {
                return ResourceManager.GetString("SimulationItemTypeEnum_Unknown", resourceCulture);
            }
        }
        
        public static string SimulationList_AlarmDetail {
            get {
                return ResourceManager.GetString("SimulationList_AlarmDetail", resourceCulture);
            }
        }
        
        public static string SimulationList_CantOpenSimulationTemplate {
            get {
                return ResourceManager.GetString("SimulationList_CantOpenSimulationTemplate", resourceCulture);
            }
        }
        
        public static string SimulationList_County {
            get {
                return ResourceManager.GetString("SimulationList_County", resourceCulture);
            }
        }
        
        public static string SimulationList_CreatedAt {
            get {
                return ResourceManager.GetString("SimulationList_CreatedAt", resourceCulture);
            }
        }
        
        public static string SimulationList_Creator {
            get {
                return ResourceManager.GetString("SimulationList_Creator", resourceCulture);
            }
        }
        
        public static string SimulationList_Definition {
            get {
                return ResourceManager.GetString("SimulationList_Definition", resourceCulture);
            }
        }
        
        public static string SimulationList_Keyword {
            get {
                return ResourceManager.GetString("SimulationList_Keyword", resourceCulture);
            }
        }
    }
}
