namespace Common.Resources {
    public partial class Resource {
        
        public static string LandmarkObjectRescueCareLevelEnum_2 {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueCareLevelEnum_2", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueCareLevelEnum_3 {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueCareLevelEnum_3", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_CareLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_CareLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_Lying {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_Lying", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_Sitting {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_Sitting", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeFirstLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeFirstLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeInvolvedLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeInvolvedLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeSecondLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeSecondLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeThirdLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_TemporaryCapacityChangeThirdLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueFieldEnum_Wheelchair {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueFieldEnum_Wheelchair", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_CapacityFirstLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_CapacityFirstLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_CapacityInvolvedLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_CapacityInvolvedLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_CapacitySecondLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_CapacitySecondLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_CapacityThirdLevel {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_CapacityThirdLevel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_IsCPU {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_IsCPU", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_IsER {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_IsER", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_IsICU {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_IsICU", resourceCulture);
            }
        }
        
        public static string LandmarkObjectRescueWardFieldEnum_Name {
            get {
                return ResourceManager.GetString("LandmarkObjectRescueWardFieldEnum_Name", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_AutoId_ConfirmationMessage {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_AutoId_ConfirmationMessage", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_AutomaticCardFileSave {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_AutomaticCardFileSave", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_BackupFolder {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_BackupFolder", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_CardFolder {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_CardFolder", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_CardName {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_CardName", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_CardSettings_Title {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_CardSettings_Title", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_FileNamingTemplate {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_FileNamingTemplate", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_FileTemplateDescription {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_FileTemplateDescription", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_ID_Description1 {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_ID_Description1", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_ID_Description2 {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_ID_Description2", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_ID_Title {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_ID_Title", resourceCulture);
            }
        }
        
        public static string LandmarkObjectSettings_ObjectIdsAutoGenerated {
            get {
                return ResourceManager.GetString("LandmarkObjectSettings_ObjectIdsAutoGenerated", resourceCulture);
            }
        }
        
        public static string LandmarkObjectStatus_Construction {
            get {
                return ResourceManager.GetString("LandmarkObjectStatus_Construction", resourceCulture);
            }
        }
        
        public static string LandmarkObjectStatus_Operating {
            get {
                return ResourceManager.GetString("LandmarkObjectStatus_Operating", resourceCulture);
            }
        }
        
        public static string LandmarkObjectStatus_Planned {
            get {
                return ResourceManager.GetString("LandmarkObjectStatus_Planned", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTags {
            get {
                return ResourceManager.GetString("LandmarkObjectTags", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTask_MaximumSumOfAttachmentSizesFromLocalDrive {
            get {
                return ResourceManager.GetString("LandmarkObjectTask_MaximumSumOfAttachmentSizesFromLocalDrive", resourceCulture);
            }
        }
        
        public static string LandmarkObjectType_IsSystemType {
            get {
                return ResourceManager.GetString("LandmarkObjectType_IsSystemType", resourceCulture);
            }
        }
        
        public static string LandmarkObjectType_NameAlreadyExistsInfo {
            get {
                return ResourceManager.GetString("LandmarkObjectType_NameAlreadyExistsInfo", resourceCulture);
            }
        }
        
        public static string LandmarkObjectType_NameLabel {
            get {
                return ResourceManager.GetString("LandmarkObjectType_NameLabel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectType_SystemTypeLabel {
            get {
                return ResourceManager.GetString("LandmarkObjectType_SystemTypeLabel", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeDialog_Add_Title {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeDialog_Add_Title", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeDialog_Edit_Title {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeDialog_Edit_Title", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_Basic {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_Basic", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_Contact {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_Contact", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_ContactEntry {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_ContactEntry", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_ContactIncidentPerson {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_ContactIncidentPerson", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_Document {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_Document", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_FireDepartment {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_FireDepartment", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_FireDepartmentOtherItem {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_FireDepartmentOtherItem", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_Hazard {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_Hazard", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_HazardInnerItem {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_HazardInnerItem", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_ManagerTask {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_ManagerTask", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_OperationPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_OperationPlan", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_PreventiveFP {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_PreventiveFP", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_PreventiveFPDistributor {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_PreventiveFPDistributor", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_Rescue {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_Rescue", resourceCulture);
            }
        }
        
        public static string LandmarkObjectTypeEnum_RescueWard {
            get {
                return ResourceManager.GetString("LandmarkObjectTypeEnum_RescueWard", resourceCulture);
            }
        }
        
        public static string LandmarkObjectWidget_Address {
            get {
                return ResourceManager.GetString("LandmarkObjectWidget_Address", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_ClusterLabel {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_ClusterLabel", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_ClusterPopups {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_ClusterPopups", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_ClusterRadius {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_ClusterRadius", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_CustomizationInfo {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_CustomizationInfo", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_Default {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_Default", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_EnableClustering {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_EnableClustering", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_LabelsStyle {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_LabelsStyle", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_RadiusSlider_High {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_RadiusSlider_High", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_RadiusSlider_Low {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_RadiusSlider_Low", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_RangeSlider_Max {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_RangeSlider_Max", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_RangeSlider_Min {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_RangeSlider_Min", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_RestoreDefaults {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_RestoreDefaults", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_SizeRange {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_SizeRange", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_Status_Custom {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_Status_Custom", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_Status_Default {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_Status_Default", resourceCulture);
            }
        }
        
        public static string LayerClusteringOptions_Status_Off {
            get {
                return ResourceManager.GetString("LayerClusteringOptions_Status_Off", resourceCulture);
            }
        }
        
        public static string LayerFromUrlTypeEnum_Live {
            get {
                return ResourceManager.GetString("LayerFromUrlTypeEnum_Live", resourceCulture);
            }
        }
        
        public static string LayerFromUrlTypeEnum_Static {
            get {
                return ResourceManager.GetString("LayerFromUrlTypeEnum_Static", resourceCulture);
            }
        }
        
        public static string LayersManagementView_AddPortalItemLabel {
            get {
                return ResourceManager.GetString("LayersManagementView_AddPortalItemLabel", resourceCulture);
            }
        }
        
        public static string LayerUrl_Missing {
            get {
                return ResourceManager.GetString("LayerUrl_Missing", resourceCulture);
            }
        }
        
        public static string LicenseActivationFileSelectForm_WarningLabel {
            get {
                return ResourceManager.GetString("LicenseActivationFileSelectForm_WarningLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ActivationLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ActivationLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ActivationVerificationResultLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ActivationVerificationResultLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ClientLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ClientLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ClientNameLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ClientNameLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_DatabaseNameLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_DatabaseNameLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_DescriptionLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_DescriptionLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_EvbitsLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_EvbitsLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ExpirationDateLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ExpirationDateLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_GeomapCul {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_GeomapCul", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_GeomapCulLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_GeomapCulLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_GeomapsLevelLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_GeomapsLevelLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_LicenseLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_LicenseLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_LicenseVerificationResultLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_LicenseVerificationResultLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_MacsLiveMapping {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_MacsLiveMapping", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_MultiMissionLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_MultiMissionLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_NeedLogoutLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_NeedLogoutLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ObjectManagementCulLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ObjectManagementCulLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ObjectManagementLevelLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ObjectManagementLevelLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_OrganizationLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_OrganizationLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ScenarioCul {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ScenarioCul", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ScenarioCulLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ScenarioCulLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_ScenarioLevelLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_ScenarioLevelLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_TrainingSimulationLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_TrainingSimulationLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_TypeLabel {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_TypeLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationInformation_Version {
            get {
                return ResourceManager.GetString("LicenseActivationInformation_Version", resourceCulture);
            }
        }
        
        public static string LicenseActivationTopMenu_GetActivationFromServiceQuestionLabel {
            get {
                return ResourceManager.GetString("LicenseActivationTopMenu_GetActivationFromServiceQuestionLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationTopMenu_GetActivationFromServiceTitleLabel {
            get {
                return ResourceManager.GetString("LicenseActivationTopMenu_GetActivationFromServiceTitleLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationTopMenu_GetDataForLicenseActivationDescription {
            get {
                return ResourceManager.GetString("LicenseActivationTopMenu_GetDataForLicenseActivationDescription", resourceCulture);
            }
        }
        
        public static string LicenseActivationTopMenu_GetDataForLicenseActivationLabel {
            get {
                return ResourceManager.GetString("LicenseActivationTopMenu_GetDataForLicenseActivationLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationTopMenu_UploadActivationLabel {
            get {
                return ResourceManager.GetString("LicenseActivationTopMenu_UploadActivationLabel", resourceCulture);
            }
        }
        
        public static string LicenseActivationTopMenu_UploadLicenseLabel {
            get {
                return ResourceManager.GetString("LicenseActivationTopMenu_UploadLicenseLabel", resourceCulture);
            }
        }
        
        public static string LicenseError_ObjectManagementCulExceeded {
            get {
                return ResourceManager.GetString("LicenseError_ObjectManagementCulExceeded", resourceCulture);
            }
        }
        
        public static string LicenseError_ObjectManagementCulExceeded_WithDetails {
            get {
                return ResourceManager.GetString("LicenseError_ObjectManagementCulExceeded_WithDetails", resourceCulture);
            }
        }
        
        public static string LicenseFileSelectForm_KeyLabel {
            get {
                return ResourceManager.GetString("LicenseFileSelectForm_KeyLabel", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_IncorrectLicenseFileSignature {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_IncorrectLicenseFileSignature", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_InvalidKey {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_InvalidKey", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_LicenseExpired {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_LicenseExpired", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_LicenseVersionOutdated {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_LicenseVersionOutdated", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_LicenseXmlNotValid {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_LicenseXmlNotValid", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_NoCertificate {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_NoCertificate", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_NoLicenseFile {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_NoLicenseFile", resourceCulture);
            }
        }
        
        public static string LicenseVerificationResultEnum_Ok {
            get {
                return ResourceManager.GetString("LicenseVerificationResultEnum_Ok", resourceCulture);
            }
        }
        
        public static string LinkMapDialog_SymbolTextLabel {
            get {
                return ResourceManager.GetString("LinkMapDialog_SymbolTextLabel", resourceCulture);
            }
        }
        
        public static string LinkMapDialog_SymbolURLLabel {
            get {
                return ResourceManager.GetString("LinkMapDialog_SymbolURLLabel", resourceCulture);
            }
        }
        
        public static string LinkMapDialog_Title {
            get {
                return ResourceManager.GetString("LinkMapDialog_Title", resourceCulture);
            }
        }
        
        public static string Loading_PortalItem_Error {
            get {
                return ResourceManager.GetString("Loading_PortalItem_Error", resourceCulture);
            }
        }
        
        public static string Login_ConnectionProblemMessage {
            get {
                return ResourceManager.GetString("Login_ConnectionProblemMessage", resourceCulture);
            }
        }
        
        public static string LoginError_ActiveDirectoryUnauthorized {
            get {
                return ResourceManager.GetString("LoginError_ActiveDirectoryUnauthorized", resourceCulture);
            }
        }
        
        public static string LoginError_ConfigurationInProgess {
            get {
                return ResourceManager.GetString("LoginError_ConfigurationInProgess", resourceCulture);
            }
        }
        
        public static string LoginError_ExceptionThrown {
            get {
                return ResourceManager.GetString("LoginError_ExceptionThrown", resourceCulture);
            }
        }
        
        public static string LoginError_InvalidLicense {
            get {
                return ResourceManager.GetString("LoginError_InvalidLicense", resourceCulture);
            }
        }
        
        public static string LoginError_LicenseExpired {
            get {
                return ResourceManager.GetString("LoginError_LicenseExpired", resourceCulture);
            }
        }
        
        public static string LoginError_LicenseScenarioCulExceeded {
            get {
                return ResourceManager.GetString("LoginError_LicenseScenarioCulExceeded", resourceCulture);
            }
        }
        
        public static string LoginError_LoginAttemptsExceeded {
            get {
                return ResourceManager.GetString("LoginError_LoginAttemptsExceeded", resourceCulture);
            }
        }
        
        public static string LoginError_Unauthorized {
            get {
                return ResourceManager.GetString("LoginError_Unauthorized", resourceCulture);
            }
        }
        
        public static string LoginError_UserDeactivated {
            get {
                return ResourceManager.GetString("LoginError_UserDeactivated", resourceCulture);
            }
        }
        
        public static string LoginError_UserExpired {
            get {
                return ResourceManager.GetString("LoginError_UserExpired", resourceCulture);
            }
        }
        
        public static string LoginView_BackToLogin {
            get {
                return ResourceManager.GetString("LoginView_BackToLogin", resourceCulture);
            }
        }
        
        public static string LoginView_Department {
            get {
                return ResourceManager.GetString("LoginView_Department", resourceCulture);
            }
        }
        
        public static string LoginView_LicenseExpireDate {
            get {
                return ResourceManager.GetString("LoginView_LicenseExpireDate", resourceCulture);
            }
        }
        
        public static string LoginView_Log_In {
            get {
                return ResourceManager.GetString("LoginView_Log_In", resourceCulture);
            }
        }
        
        public static string LoginView_Login {
            get {
                return ResourceManager.GetString("LoginView_Login", resourceCulture);
            }
        }
        
        public static string LoginView_LoginActiveDirectoryButton {
            get {
                return ResourceManager.GetString("LoginView_LoginActiveDirectoryButton", resourceCulture);
            }
        }
        
        public static string LoginView_LoginActiveDirectoryConnectionProblem {
            get {
                return ResourceManager.GetString("LoginView_LoginActiveDirectoryConnectionProblem", resourceCulture);
            }
        }
        
        public static string LoginView_LoginActiveDirectoryLabel {
            get {
                return ResourceManager.GetString("LoginView_LoginActiveDirectoryLabel", resourceCulture);
            }
        }
        
        public static string LoginView_LoginActiveDirectoryMapUserWithNoMasterConnected {
            get {
                return ResourceManager.GetString("LoginView_LoginActiveDirectoryMapUserWithNoMasterConnected", resourceCulture);
            }
        }
        
        public static string LoginView_LoginActiveDirectoryUserNotFound {
            get {
                return ResourceManager.GetString("LoginView_LoginActiveDirectoryUserNotFound", resourceCulture);
            }
        }
        
        public static string LoginView_LoginButton {
            get {
                return ResourceManager.GetString("LoginView_LoginButton", resourceCulture);
            }
        }
        
        public static string LoginView_LoginWithOAuth {
            get {
                return ResourceManager.GetString("LoginView_LoginWithOAuth", resourceCulture);
            }
        }
        
        public static string LoginView_NextButton {
            get {
                return ResourceManager.GetString("LoginView_NextButton", resourceCulture);
            }
        }
        
        public static string LoginView_OAuthError {
            get {
                return ResourceManager.GetString("LoginView_OAuthError", resourceCulture);
            }
        }
        
        public static string LoginView_OAuthError_invalid_login {
            get {
                return ResourceManager.GetString("LoginView_OAuthError_invalid_login", resourceCulture);
            }
        }
        
        public static string LoginView_OAuthError_noAuthCode {
            get {
                return ResourceManager.GetString("LoginView_OAuthError_noAuthCode", resourceCulture);
            }
        }
        
        public static string LoginView_OAuthError_stateMismatch {
            get {
                return ResourceManager.GetString("LoginView_OAuthError_stateMismatch", resourceCulture);
            }
        }
        
        public static string LoginView_OAuthLoginText {
            get {
                return ResourceManager.GetString("LoginView_OAuthLoginText", resourceCulture);
            }
        }
        
        public static string LoginView_OAuthLogoutButton {
            get {
                return ResourceManager.GetString("LoginView_OAuthLogoutButton", resourceCulture);
            }
        }
        
        public static string LoginView_OAuthTitle {
            get {
                return ResourceManager.GetString("LoginView_OAuthTitle", resourceCulture);
            }
        }
        
        public static string LoginView_Password {
            get {
                return ResourceManager.GetString("LoginView_Password", resourceCulture);
            }
        }
        
        public static string LoginView_Site {
            get {
                return ResourceManager.GetString("LoginView_Site", resourceCulture);
            }
        }
        
        public static string LoginView_Workstation {
            get {
                return ResourceManager.GetString("LoginView_Workstation", resourceCulture);
            }
        }
        
        public static string Logistic_AcceptMaterialRequest {
            get {
                return ResourceManager.GetString("Logistic_AcceptMaterialRequest", resourceCulture);
            }
        }
        
        public static string Logistic_Approve {
            get {
                return ResourceManager.GetString("Logistic_Approve", resourceCulture);
            }
        }
        
        public static string Logistic_Button_AcceptDelivery {
            get {
                return ResourceManager.GetString("Logistic_Button_AcceptDelivery", resourceCulture);
            }
        }
        
        public static string Logistic_ConfirmDelivery {
            get {
                return ResourceManager.GetString("Logistic_ConfirmDelivery", resourceCulture);
            }
        }
        
        public static string Logistic_Decline {
            get {
                return ResourceManager.GetString("Logistic_Decline", resourceCulture);
            }
        }
        
        public static string Logistic_DeclineDialog_Title {
            get {
                return ResourceManager.GetString("Logistic_DeclineDialog_Title", resourceCulture);
            }
        }
        
        public static string Logistic_History {
            get {
                return ResourceManager.GetString("Logistic_History", resourceCulture);
            }
        }
        
        public static string Logistic_InventoryDialog_Title {
            get {
                return ResourceManager.GetString("Logistic_InventoryDialog_Title", resourceCulture);
            }
        }
        
        public static string Logistic_MaterialOrder {
            get {
                return ResourceManager.GetString("Logistic_MaterialOrder", resourceCulture);
            }
        }
        
        public static string Logistic_Message_Approved {
            get {
                return ResourceManager.GetString("Logistic_Message_Approved", resourceCulture);
            }
        }
        
        public static string Logistic_Message_Declined {
            get {
                return ResourceManager.GetString("Logistic_Message_Declined", resourceCulture);
            }
        }
        
        public static string Logistic_Message_NewRequest {
            get {
                return ResourceManager.GetString("Logistic_Message_NewRequest", resourceCulture);
            }
        }
        
        public static string Logistic_Message_OrderStateChange {
            get {
                return ResourceManager.GetString("Logistic_Message_OrderStateChange", resourceCulture);
            }
        }
        
        public static string Logistic_Message_RequestBody {
            get {
                return ResourceManager.GetString("Logistic_Message_RequestBody", resourceCulture);
            }
        }
        
        public static string Logistic_Order_Completed {
            get {
                return ResourceManager.GetString("Logistic_Order_Completed", resourceCulture);
            }
        }
        
        public static string Logistic_Order_OnReturn {
            get {
                return ResourceManager.GetString("Logistic_Order_OnReturn", resourceCulture);
            }
        }
    }
}
