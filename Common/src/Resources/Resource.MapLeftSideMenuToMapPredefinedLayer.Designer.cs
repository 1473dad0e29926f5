namespace Common.Resources {
    
    
    public partial class Resource {
        
        public static string MapLeftSideMenu_LayersPanel_Add_RemovedFromCurrentLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_RemovedFromCurrentLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Search {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Search", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SelectSource {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SelectSource", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_DateModified {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_DateModified", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_Owner {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_Owner", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_Relevance {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_Relevance", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_Title {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_Title", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_ViewCount {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortBy_ViewCount", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortingDirection {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortingDirection", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortingDirection_Ascending {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortingDirection_Ascending", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortingDirection_Descending {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_SortingOrder_SortingDirection_Descending", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_UseAsBasemap {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_UseAsBasemap", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_WithinMapArea {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_WithinMapArea", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_AllArcgisOrganisation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_AllArcgisOrganisation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_AllMyArcgisGroups {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_AllMyArcgisGroups", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Content {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Content", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Favourites {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Favourites", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Groups {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Groups", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Layers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Layers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Organisation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_Arcgis_Organisation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_EnterLiveLayerURL {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_EnterLiveLayerURL", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_EnterStaticLayerURL {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_EnterStaticLayerURL", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_LiveLayerURL {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_LiveLayerURL", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_NotValidUrlLayer {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_NotValidUrlLayer", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_StaticLayerURL {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_StaticLayerURL", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_CheckUrl {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_CheckUrl", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_ForbiddenCharacter {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_ForbiddenCharacter", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_InvalidProtocol {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_InvalidProtocol", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_WrongDomain {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_UrlValidation_WrongDomain", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_ValidUrlLayer {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_FileOrUrl_ValidUrlLayer", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_MissionMaps {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_MissionMaps", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_MissionMaps_AllGeoPortalLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_MissionMaps_AllGeoPortalLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_MissionMaps_AllMissionLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_MissionMaps_AllMissionLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_AddLayersSource_OpenSource {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_AddLayersSource_OpenSource", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_ClusteringOptions {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_ClusteringOptions", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_ExistingLayer_FileNotProcessed {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_ExistingLayer_FileNotProcessed", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_ExistingLayer_FileProcessed {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_ExistingLayer_FileProcessed", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_ExistingLayer_FileProcessingError {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_ExistingLayer_FileProcessingError", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_ExistingLayer_UnrecognizedContentZipFile {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_ExistingLayer_UnrecognizedContentZipFile", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_IllegalDrop {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_IllegalDrop", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LabelingStyleOptions {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LabelingStyleOptions", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayerFullDescription {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayerFullDescription", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayerSettings {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayerSettings", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayerSettings_DrawingStyle {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayerSettings_DrawingStyle", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayerSettings_Style {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayerSettings_Style", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayerSettings_Style_Location {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayerSettings_Style_Location", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayerSettings_SymbolStyle {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayerSettings_SymbolStyle", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayersSource_EnterUrl {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayersSource_EnterUrl", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayersSource_ExistingLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayersSource_ExistingLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayersSource_FilesUploadedToTheMap {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayersSource_FilesUploadedToTheMap", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayersSource_FileUpload {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayersSource_FileUpload", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayersSource_PermanentLayerRemoveConfirmation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayersSource_PermanentLayerRemoveConfirmation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayersSource_ShowUploadedFiles {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayersSource_ShowUploadedFiles", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_LayersSource_UrlAddressFromInternet {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_LayersSource_UrlAddressFromInternet", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_CreateMapDialog_Title {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_CreateMapDialog_Title", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_EditTonemapping {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_EditTonemapping", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_EditTonemapping_Title {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_EditTonemapping_Title", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_FetchMapsFailed {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_FetchMapsFailed", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_FetchSensorsFailed {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_FetchSensorsFailed", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_MapActive {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_MapActive", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_NewMapName {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_NewMapName", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_NoMapsAvailable {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_NoMapsAvailable", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Macs_ToneMappings {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Macs_ToneMappings", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Legend {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Legend", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_MapBase {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_MapBase", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Objects {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Objects", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Objects_Title {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Objects_Title", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Pin {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Pin", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Remove {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Remove", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_RemoveConfirmation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_RemoveConfirmation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Settings {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Settings", resourceCulture);
            }
        }
        
        public static string MapLinkedMapsDialog_CloseButton {
            get {
                return ResourceManager.GetString("MapLinkedMapsDialog_CloseButton", resourceCulture);
            }
        }
        
        public static string MapLinkedMapsDialog_Title {
            get {
                return ResourceManager.GetString("MapLinkedMapsDialog_Title", resourceCulture);
            }
        }
        
        public static string MapList_MapCanBeViewedOnlyIfStreamed {
            get {
                return ResourceManager.GetString("MapList_MapCanBeViewedOnlyIfStreamed", resourceCulture);
            }
        }
        
        public static string MapManagement_CloseMapContent {
            get {
                return ResourceManager.GetString("MapManagement_CloseMapContent", resourceCulture);
            }
        }
        
        public static string MapManagement_CloseMapTitle {
            get {
                return ResourceManager.GetString("MapManagement_CloseMapTitle", resourceCulture);
            }
        }
        
        public static string MapManagement_CreateNewMap {
            get {
                return ResourceManager.GetString("MapManagement_CreateNewMap", resourceCulture);
            }
        }
        
        public static string MapManagement_DeleteMap {
            get {
                return ResourceManager.GetString("MapManagement_DeleteMap", resourceCulture);
            }
        }
        
        public static string MapManagement_DeleteMapText {
            get {
                return ResourceManager.GetString("MapManagement_DeleteMapText", resourceCulture);
            }
        }
        
        public static string MapManagement_Edit {
            get {
                return ResourceManager.GetString("MapManagement_Edit", resourceCulture);
            }
        }
        
        public static string MapManagement_Editor {
            get {
                return ResourceManager.GetString("MapManagement_Editor", resourceCulture);
            }
        }
        
        public static string MapManagement_MapLimitContent {
            get {
                return ResourceManager.GetString("MapManagement_MapLimitContent", resourceCulture);
            }
        }
        
        public static string MapManagement_MapLimitDialogTitle {
            get {
                return ResourceManager.GetString("MapManagement_MapLimitDialogTitle", resourceCulture);
            }
        }
        
        public static string MapManagement_MapName {
            get {
                return ResourceManager.GetString("MapManagement_MapName", resourceCulture);
            }
        }
        
        public static string MapManagement_Me {
            get {
                return ResourceManager.GetString("MapManagement_Me", resourceCulture);
            }
        }
        
        public static string MapManagement_NameRequired {
            get {
                return ResourceManager.GetString("MapManagement_NameRequired", resourceCulture);
            }
        }
        
        public static string MapManagement_NameTaken {
            get {
                return ResourceManager.GetString("MapManagement_NameTaken", resourceCulture);
            }
        }
        
        public static string MapManagement_NoDeletePermission {
            get {
                return ResourceManager.GetString("MapManagement_NoDeletePermission", resourceCulture);
            }
        }
        
        public static string MapManagement_NoEditor {
            get {
                return ResourceManager.GetString("MapManagement_NoEditor", resourceCulture);
            }
        }
        
        public static string MapManagement_NoEditPermission {
            get {
                return ResourceManager.GetString("MapManagement_NoEditPermission", resourceCulture);
            }
        }
        
        public static string MapManagement_NoRestorePermission {
            get {
                return ResourceManager.GetString("MapManagement_NoRestorePermission", resourceCulture);
            }
        }
        
        public static string MapManagement_NoTakeoverPermission {
            get {
                return ResourceManager.GetString("MapManagement_NoTakeoverPermission", resourceCulture);
            }
        }
        
        public static string MapManagement_NoViewPermission {
            get {
                return ResourceManager.GetString("MapManagement_NoViewPermission", resourceCulture);
            }
        }
        
        public static string MapManagement_ShowDeletedMaps {
            get {
                return ResourceManager.GetString("MapManagement_ShowDeletedMaps", resourceCulture);
            }
        }
        
        public static string MapManagement_TakoverAndEdit {
            get {
                return ResourceManager.GetString("MapManagement_TakoverAndEdit", resourceCulture);
            }
        }
        
        public static string MapManagement_ViewOnly {
            get {
                return ResourceManager.GetString("MapManagement_ViewOnly", resourceCulture);
            }
        }
        
        public static string MapManagementDialog_ManageMaps {
            get {
                return ResourceManager.GetString("MapManagementDialog_ManageMaps", resourceCulture);
            }
        }
        
        public static string MapManagementDialog_MapManagement {
            get {
                return ResourceManager.GetString("MapManagementDialog_MapManagement", resourceCulture);
            }
        }
        
        public static string MapMenuHeader_Maps {
            get {
                return ResourceManager.GetString("MapMenuHeader_Maps", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_AreasShapes {
            get {
                return ResourceManager.GetString("MapObjectItemContract_AreasShapes", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Available {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Available", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Departments {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Departments", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_DrawingsArrows {
            get {
                return ResourceManager.GetString("MapObjectItemContract_DrawingsArrows", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_ElsMissions {
            get {
                return ResourceManager.GetString("MapObjectItemContract_ElsMissions", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_EMS {
            get {
                return ResourceManager.GetString("MapObjectItemContract_EMS", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Fire {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Fire", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Hazmat {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Hazmat", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Highlight {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Highlight", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_MessagesAndTasks {
            get {
                return ResourceManager.GetString("MapObjectItemContract_MessagesAndTasks", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Mission {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Mission", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_MissionNoArea {
            get {
                return ResourceManager.GetString("MapObjectItemContract_MissionNoArea", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Missions {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Missions", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Objects {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Objects", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Organogram {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Organogram", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Other {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Other", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Pictures {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Pictures", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_ResourceManagement {
            get {
                return ResourceManager.GetString("MapObjectItemContract_ResourceManagement", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Simulation {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Simulation", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_SpecialOperation {
            get {
                return ResourceManager.GetString("MapObjectItemContract_SpecialOperation", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Staging {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Staging", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_StagingNoArea {
            get {
                return ResourceManager.GetString("MapObjectItemContract_StagingNoArea", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Standard {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Standard", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Symbols {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Symbols", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Technical {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Technical", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Text {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Text", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Training {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Training", resourceCulture);
            }
        }
        
        public static string MapObjectItemContract_Victims {
            get {
                return ResourceManager.GetString("MapObjectItemContract_Victims", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestClientDialog_Content1 {
            get {
                return ResourceManager.GetString("MapOvertakingRequestClientDialog_Content1", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestClientDialog_Content2 {
            get {
                return ResourceManager.GetString("MapOvertakingRequestClientDialog_Content2", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestClientDialog_Title {
            get {
                return ResourceManager.GetString("MapOvertakingRequestClientDialog_Title", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestDialog_CancelButton {
            get {
                return ResourceManager.GetString("MapOvertakingRequestDialog_CancelButton", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestDialog_Content {
            get {
                return ResourceManager.GetString("MapOvertakingRequestDialog_Content", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestDialog_TakeoverButton {
            get {
                return ResourceManager.GetString("MapOvertakingRequestDialog_TakeoverButton", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestDialog_Title {
            get {
                return ResourceManager.GetString("MapOvertakingRequestDialog_Title", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestOwnerDialog_AllowButton {
            get {
                return ResourceManager.GetString("MapOvertakingRequestOwnerDialog_AllowButton", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestOwnerDialog_Content1 {
            get {
                return ResourceManager.GetString("MapOvertakingRequestOwnerDialog_Content1", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestOwnerDialog_Content2 {
            get {
                return ResourceManager.GetString("MapOvertakingRequestOwnerDialog_Content2", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestOwnerDialog_Content3 {
            get {
                return ResourceManager.GetString("MapOvertakingRequestOwnerDialog_Content3", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestOwnerDialog_DeclineButton {
            get {
                return ResourceManager.GetString("MapOvertakingRequestOwnerDialog_DeclineButton", resourceCulture);
            }
        }
        
        public static string MapOvertakingRequestOwnerDialog_Title {
            get {
                return ResourceManager.GetString("MapOvertakingRequestOwnerDialog_Title", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_Count {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_Count", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_FileName {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_FileName", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_IsCockpitLayer {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_IsCockpitLayer", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_LayerFromUrlType {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_LayerFromUrlType", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_LayerProcessingStatus {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_LayerProcessingStatus", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_LayerType {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_LayerType", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_LinkOrFileName {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_LinkOrFileName", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_LoadAutomaticallyOnMap {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_LoadAutomaticallyOnMap", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayer_Name {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_Name", resourceCulture);
            }
        }
    }
}
