namespace Common.Resources {
    public partial class Resource {
        
        public static string MapPredefinedLayer_Url {
            get {
                return ResourceManager.GetString("MapPredefinedLayer_Url", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerGroup_Name {
            get {
                return ResourceManager.GetString("MapPredefinedLayerGroup_Name", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerGroup_Parent {
            get {
                return ResourceManager.GetString("MapPredefinedLayerGroup_Parent", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerGroup_Title {
            get {
                return ResourceManager.GetString("MapPredefinedLayerGroup_Title", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerGroupForm_AvailableLayers {
            get {
                return ResourceManager.GetString("MapPredefinedLayerGroupForm_AvailableLayers", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerGroupForm_SelectedLayers {
            get {
                return ResourceManager.GetString("MapPredefinedLayerGroupForm_SelectedLayers", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerInput_FileMissing {
            get {
                return ResourceManager.GetString("MapPredefinedLayerInput_FileMissing", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerInput_LayerFormUrlTypeMissing {
            get {
                return ResourceManager.GetString("MapPredefinedLayerInput_LayerFormUrlTypeMissing", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerInput_UrlMissing {
            get {
                return ResourceManager.GetString("MapPredefinedLayerInput_UrlMissing", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayerInput_UrlUnobtainable {
            get {
                return ResourceManager.GetString("MapPredefinedLayerInput_UrlUnobtainable", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayersDialog_Add_Title {
            get {
                return ResourceManager.GetString("MapPredefinedLayersDialog_Add_Title", resourceCulture);
            }
        }
        
        public static string MapPredefinedLayersDialog_Edit_Title {
            get {
                return ResourceManager.GetString("MapPredefinedLayersDialog_Edit_Title", resourceCulture);
            }
        }
        
        public static string MapSharingArcgisPortalGroupsDialog_Title {
            get {
                return ResourceManager.GetString("MapSharingArcgisPortalGroupsDialog_Title", resourceCulture);
            }
        }
        
        public static string MapSharingOptionsDialog_AccessToOtherDepartments {
            get {
                return ResourceManager.GetString("MapSharingOptionsDialog_AccessToOtherDepartments", resourceCulture);
            }
        }
        
        public static string MapSharingOptionsDialog_Message {
            get {
                return ResourceManager.GetString("MapSharingOptionsDialog_Message", resourceCulture);
            }
        }
        
        public static string MapSharingOptionsDialog_PublicationArcgisLabel {
            get {
                return ResourceManager.GetString("MapSharingOptionsDialog_PublicationArcgisLabel", resourceCulture);
            }
        }
        
        public static string MapSharingOptionsDialog_PublicationArcgisMapNameLabel {
            get {
                return ResourceManager.GetString("MapSharingOptionsDialog_PublicationArcgisMapNameLabel", resourceCulture);
            }
        }
        
        public static string MapSharingOptionsDialog_Streaming {
            get {
                return ResourceManager.GetString("MapSharingOptionsDialog_Streaming", resourceCulture);
            }
        }
        
        public static string MapSharingOptionsDialog_Title {
            get {
                return ResourceManager.GetString("MapSharingOptionsDialog_Title", resourceCulture);
            }
        }
        
        public static string MapSideMenu_AddMapFile {
            get {
                return ResourceManager.GetString("MapSideMenu_AddMapFile", resourceCulture);
            }
        }
        
        public static string MapSideMenu_AddOnlineMap {
            get {
                return ResourceManager.GetString("MapSideMenu_AddOnlineMap", resourceCulture);
            }
        }
        
        public static string MapSideMenu_AddSaveView {
            get {
                return ResourceManager.GetString("MapSideMenu_AddSaveView", resourceCulture);
            }
        }
        
        public static string MapSideMenu_AddWhiteboard {
            get {
                return ResourceManager.GetString("MapSideMenu_AddWhiteboard", resourceCulture);
            }
        }
        
        public static string MapSideMenu_LinkedMapOptions {
            get {
                return ResourceManager.GetString("MapSideMenu_LinkedMapOptions", resourceCulture);
            }
        }
        
        public static string MapSideMenu_MapManagement {
            get {
                return ResourceManager.GetString("MapSideMenu_MapManagement", resourceCulture);
            }
        }
        
        public static string MapSideMenu_MapSharing {
            get {
                return ResourceManager.GetString("MapSideMenu_MapSharing", resourceCulture);
            }
        }
        
        public static string MapSideMenu_SharingOptionsInactive {
            get {
                return ResourceManager.GetString("MapSideMenu_SharingOptionsInactive", resourceCulture);
            }
        }
        
        public static string MapSideMenu_TacticalFilm {
            get {
                return ResourceManager.GetString("MapSideMenu_TacticalFilm", resourceCulture);
            }
        }
        
        public static string MapStreamLayer_Lines {
            get {
                return ResourceManager.GetString("MapStreamLayer_Lines", resourceCulture);
            }
        }
        
        public static string MapStreamLayer_Points {
            get {
                return ResourceManager.GetString("MapStreamLayer_Points", resourceCulture);
            }
        }
        
        public static string MapStreamLayer_Polygons {
            get {
                return ResourceManager.GetString("MapStreamLayer_Polygons", resourceCulture);
            }
        }
        
        public static string MapSymbolFrame_DotsOnly {
            get {
                return ResourceManager.GetString("MapSymbolFrame_DotsOnly", resourceCulture);
            }
        }
        
        public static string MapSymbolFrame_FullObjects {
            get {
                return ResourceManager.GetString("MapSymbolFrame_FullObjects", resourceCulture);
            }
        }
        
        public static string MapSymbolFrame_ObjectsOnEdge {
            get {
                return ResourceManager.GetString("MapSymbolFrame_ObjectsOnEdge", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_AlarmDetail {
            get {
                return ResourceManager.GetString("MapSymbolWidget_AlarmDetail", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Blue_None {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Blue_None", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Blue_Option0 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Blue_Option0", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Blue_Option1 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Blue_Option1", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Blue_Option2 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Blue_Option2", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Blue_Option3 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Blue_Option3", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Blue_Option4 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Blue_Option4", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Red_None {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Red_None", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Red_Option0 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Red_Option0", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Red_Option1 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Red_Option1", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Red_Option2 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Red_Option2", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Red_Option3 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Red_Option3", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Red_Option4 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Red_Option4", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_ACID {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_ACID", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_ALK {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_ALK", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_BIO {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_BIO", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_COR {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_COR", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_CRYO {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_CRYO", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_None {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_None", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_OX {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_OX", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_POI {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_POI", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_RAD {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_RAD", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_SA {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_SA", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_White_W {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_White_W", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Yellow_None {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Yellow_None", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Yellow_Option0 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Yellow_Option0", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Yellow_Option1 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Yellow_Option1", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Yellow_Option2 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Yellow_Option2", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Yellow_Option3 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Yellow_Option3", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Diamond_Yellow_Option4 {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Diamond_Yellow_Option4", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_DiamondSymbol_None {
            get {
                return ResourceManager.GetString("MapSymbolWidget_DiamondSymbol_None", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_From {
            get {
                return ResourceManager.GetString("MapSymbolWidget_From", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Hazard_HazardNo {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Hazard_HazardNo", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Hazard_SubstanceNo {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Hazard_SubstanceNo", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Keyword {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Keyword", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_MapLatitude {
            get {
                return ResourceManager.GetString("MapSymbolWidget_MapLatitude", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_MapLongitude {
            get {
                return ResourceManager.GetString("MapSymbolWidget_MapLongitude", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Message {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Message", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Name {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Name", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Person_FreeText {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Person_FreeText", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Person_GreenNumber {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Person_GreenNumber", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Person_RedNumber {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Person_RedNumber", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Person_YellowNumber {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Person_YellowNumber", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Police_Color {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Police_Color", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Radioactive_Activity {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Radioactive_Activity", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Radioactive_CategoryI {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Radioactive_CategoryI", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Radioactive_CategoryII {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Radioactive_CategoryII", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Radioactive_CategoryIII {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Radioactive_CategoryIII", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Radioactive_Contents {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Radioactive_Contents", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Radioactive_TransportIndex {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Radioactive_TransportIndex", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_StartDate {
            get {
                return ResourceManager.GetString("MapSymbolWidget_StartDate", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_SymbolLabel {
            get {
                return ResourceManager.GetString("MapSymbolWidget_SymbolLabel", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_Time {
            get {
                return ResourceManager.GetString("MapSymbolWidget_Time", resourceCulture);
            }
        }
        
        public static string MapSymbolWidget_To {
            get {
                return ResourceManager.GetString("MapSymbolWidget_To", resourceCulture);
            }
        }
        
        public static string MapToggleMenu_MapFollowButton_Tooltip {
            get {
                return ResourceManager.GetString("MapToggleMenu_MapFollowButton_Tooltip", resourceCulture);
            }
        }
        
        public static string MapToolbar_Arrow {
            get {
                return ResourceManager.GetString("MapToolbar_Arrow", resourceCulture);
            }
        }
        
        public static string MapToolbar_BriefingAlarm {
            get {
                return ResourceManager.GetString("MapToolbar_BriefingAlarm", resourceCulture);
            }
        }
        
        public static string MapToolbar_Colors {
            get {
                return ResourceManager.GetString("MapToolbar_Colors", resourceCulture);
            }
        }
        
        public static string MapToolbar_Dispersion {
            get {
                return ResourceManager.GetString("MapToolbar_Dispersion", resourceCulture);
            }
        }
        
        public static string MapToolbar_Drawing {
            get {
                return ResourceManager.GetString("MapToolbar_Drawing", resourceCulture);
            }
        }
        
        public static string MapToolBar_FullScreen {
            get {
                return ResourceManager.GetString("MapToolBar_FullScreen", resourceCulture);
            }
        }
        
        public static string MapToolbar_Hatches {
            get {
                return ResourceManager.GetString("MapToolbar_Hatches", resourceCulture);
            }
        }
        
        public static string MapToolbar_Highlight {
            get {
                return ResourceManager.GetString("MapToolbar_Highlight", resourceCulture);
            }
        }
        
        public static string MapToolbar_Images {
            get {
                return ResourceManager.GetString("MapToolbar_Images", resourceCulture);
            }
        }
        
        public static string MapToolbar_Marker {
            get {
                return ResourceManager.GetString("MapToolbar_Marker", resourceCulture);
            }
        }
        
        public static string MapToolbar_MiniMap {
            get {
                return ResourceManager.GetString("MapToolbar_MiniMap", resourceCulture);
            }
        }
        
        public static string MapToolbar_Shapes {
            get {
                return ResourceManager.GetString("MapToolbar_Shapes", resourceCulture);
            }
        }
        
        public static string MapToolbar_Symbols {
            get {
                return ResourceManager.GetString("MapToolbar_Symbols", resourceCulture);
            }
        }
        
        public static string MapToolbar_Text {
            get {
                return ResourceManager.GetString("MapToolbar_Text", resourceCulture);
            }
        }
        
        public static string MapToolbar_Thicks {
            get {
                return ResourceManager.GetString("MapToolbar_Thicks", resourceCulture);
            }
        }
        
        public static string MapToolbar_ViewMode {
            get {
                return ResourceManager.GetString("MapToolbar_ViewMode", resourceCulture);
            }
        }
        
        public static string MapToolbar_VisualOptions {
            get {
                return ResourceManager.GetString("MapToolbar_VisualOptions", resourceCulture);
            }
        }
        
        public static string MapToolbar_Weather {
            get {
                return ResourceManager.GetString("MapToolbar_Weather", resourceCulture);
            }
        }
        
        public static string MapTypeSelection_GeoPortal {
            get {
                return ResourceManager.GetString("MapTypeSelection_GeoPortal", resourceCulture);
            }
        }
        
        public static string MapTypeSelection_MapFromFile {
            get {
                return ResourceManager.GetString("MapTypeSelection_MapFromFile", resourceCulture);
            }
        }
        
        public static string MapTypeSelection_NewMapName {
            get {
                return ResourceManager.GetString("MapTypeSelection_NewMapName", resourceCulture);
            }
        }
        
        public static string MapTypeSelection_OfflineMap {
            get {
                return ResourceManager.GetString("MapTypeSelection_OfflineMap", resourceCulture);
            }
        }
        
        public static string MapTypeSelection_OnlineMap {
            get {
                return ResourceManager.GetString("MapTypeSelection_OnlineMap", resourceCulture);
            }
        }
        
        public static string MapTypeSelection_StartNewMap {
            get {
                return ResourceManager.GetString("MapTypeSelection_StartNewMap", resourceCulture);
            }
        }
        
        public static string MapTypeSelection_Whiteboard {
            get {
                return ResourceManager.GetString("MapTypeSelection_Whiteboard", resourceCulture);
            }
        }
        
        public static string MapView_Basemap_DefaultLoaded {
            get {
                return ResourceManager.GetString("MapView_Basemap_DefaultLoaded", resourceCulture);
            }
        }
        
        public static string MapView_BasemapError_ChangeBasemapMessage {
            get {
                return ResourceManager.GetString("MapView_BasemapError_ChangeBasemapMessage", resourceCulture);
            }
        }
        
        public static string MapView_BasemapError_ChooseDifferent {
            get {
                return ResourceManager.GetString("MapView_BasemapError_ChooseDifferent", resourceCulture);
            }
        }
        
        public static string MapView_BasemapError_CloseMessage {
            get {
                return ResourceManager.GetString("MapView_BasemapError_CloseMessage", resourceCulture);
            }
        }
        
        public static string MapView_BasemapError_DefaultLoaded {
            get {
                return ResourceManager.GetString("MapView_BasemapError_DefaultLoaded", resourceCulture);
            }
        }
        
        public static string MapView_BasemapError_LoadingError {
            get {
                return ResourceManager.GetString("MapView_BasemapError_LoadingError", resourceCulture);
            }
        }
        
        public static string MapView_BasemapError_LoadingErrorTitle {
            get {
                return ResourceManager.GetString("MapView_BasemapError_LoadingErrorTitle", resourceCulture);
            }
        }
        
        public static string MapView_BasemapError_RefreshMessage {
            get {
                return ResourceManager.GetString("MapView_BasemapError_RefreshMessage", resourceCulture);
            }
        }
        
        public static string MapView_CouldNotChangeBasemap {
            get {
                return ResourceManager.GetString("MapView_CouldNotChangeBasemap", resourceCulture);
            }
        }
        
        public static string MapView_Follow {
            get {
                return ResourceManager.GetString("MapView_Follow", resourceCulture);
            }
        }
        
        public static string MapView_GraphicOutsideSpatialError {
            get {
                return ResourceManager.GetString("MapView_GraphicOutsideSpatialError", resourceCulture);
            }
        }
        
        public static string MapView_Map {
            get {
                return ResourceManager.GetString("MapView_Map", resourceCulture);
            }
        }
        
        public static string MapView_Measurement {
            get {
                return ResourceManager.GetString("MapView_Measurement", resourceCulture);
            }
        }
        
        public static string MapView_Measurement_Invalid {
            get {
                return ResourceManager.GetString("MapView_Measurement_Invalid", resourceCulture);
            }
        }
        
        public static string MapView_MissionLocation {
            get {
                return ResourceManager.GetString("MapView_MissionLocation", resourceCulture);
            }
        }
        
        public static string MapView_MyLocation {
            get {
                return ResourceManager.GetString("MapView_MyLocation", resourceCulture);
            }
        }
        
        public static string MapView_UnFollow {
            get {
                return ResourceManager.GetString("MapView_UnFollow", resourceCulture);
            }
        }
        
        public static string MapView_VideoCreatedError {
            get {
                return ResourceManager.GetString("MapView_VideoCreatedError", resourceCulture);
            }
        }
        
        public static string MapView_VideoMaxSizeError {
            get {
                return ResourceManager.GetString("MapView_VideoMaxSizeError", resourceCulture);
            }
        }
        
        public static string MapView_VideoTypeErro {
            get {
                return ResourceManager.GetString("MapView_VideoTypeErro", resourceCulture);
            }
        }
        
        public static string MapView_ZoomIn {
            get {
                return ResourceManager.GetString("MapView_ZoomIn", resourceCulture);
            }
        }
        
        public static string MapView_ZoomLock {
            get {
                return ResourceManager.GetString("MapView_ZoomLock", resourceCulture);
            }
        }
        
        public static string MapView_ZoomOut {
            get {
                return ResourceManager.GetString("MapView_ZoomOut", resourceCulture);
            }
        }
        
        public static string MapViewSelector_SelectNearestLocation {
            get {
                return ResourceManager.GetString("MapViewSelector_SelectNearestLocation", resourceCulture);
            }
        }
        
        public static string MaterialItemHeader_EditStock {
            get {
                return ResourceManager.GetString("MaterialItemHeader_EditStock", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_AddressSectionLabel {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_AddressSectionLabel", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_FulfilledQuantityHeader {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_FulfilledQuantityHeader", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_InStock {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_InStock", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_OrderedQuantityHeader {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_OrderedQuantityHeader", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_ReceiverSectionLabel {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_ReceiverSectionLabel", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_RemainingInventoryStockHeader {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_RemainingInventoryStockHeader", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_RequesterContactLabel {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_RequesterContactLabel", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_ResupplyInventoryField {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_ResupplyInventoryField", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_StreetAndStreetNumberLabel {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_StreetAndStreetNumberLabel", resourceCulture);
            }
        }
        
        public static string MaterialOrderDeliveryDialog_title {
            get {
                return ResourceManager.GetString("MaterialOrderDeliveryDialog_title", resourceCulture);
            }
        }
        
        public static string MaterialRequest_Add_Title {
            get {
                return ResourceManager.GetString("MaterialRequest_Add_Title", resourceCulture);
            }
        }
        
        public static string MaterialRequest_Edit_Title {
            get {
                return ResourceManager.GetString("MaterialRequest_Edit_Title", resourceCulture);
            }
        }
        
        public static string MaximumSumOfAttachmentSizesFromLocalDriveExceededError {
            get {
                return ResourceManager.GetString("MaximumSumOfAttachmentSizesFromLocalDriveExceededError", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Acres {
            get {
                return ResourceManager.GetString("MeasurementWidget_Acres", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Area {
            get {
                return ResourceManager.GetString("MeasurementWidget_Area", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Ares {
            get {
                return ResourceManager.GetString("MeasurementWidget_Ares", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Distance {
            get {
                return ResourceManager.GetString("MeasurementWidget_Distance", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Feet {
            get {
                return ResourceManager.GetString("MeasurementWidget_Feet", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Hectares {
            get {
                return ResourceManager.GetString("MeasurementWidget_Hectares", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Imperial {
            get {
                return ResourceManager.GetString("MeasurementWidget_Imperial", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Inches {
            get {
                return ResourceManager.GetString("MeasurementWidget_Inches", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Kilometers {
            get {
                return ResourceManager.GetString("MeasurementWidget_Kilometers", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Measurement {
            get {
                return ResourceManager.GetString("MeasurementWidget_Measurement", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Meters {
            get {
                return ResourceManager.GetString("MeasurementWidget_Meters", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Metric {
            get {
                return ResourceManager.GetString("MeasurementWidget_Metric", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Miles {
            get {
                return ResourceManager.GetString("MeasurementWidget_Miles", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_NaucticalMiles {
            get {
                return ResourceManager.GetString("MeasurementWidget_NaucticalMiles", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Permiteter {
            get {
                return ResourceManager.GetString("MeasurementWidget_Permiteter", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_SquareFeet {
            get {
                return ResourceManager.GetString("MeasurementWidget_SquareFeet", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_SquareInches {
            get {
                return ResourceManager.GetString("MeasurementWidget_SquareInches", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_SquareKilometers {
            get {
                return ResourceManager.GetString("MeasurementWidget_SquareKilometers", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_SquareMeters {
            get {
                return ResourceManager.GetString("MeasurementWidget_SquareMeters", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_SquareMiles {
            get {
                return ResourceManager.GetString("MeasurementWidget_SquareMiles", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_SquareUSFeet {
            get {
                return ResourceManager.GetString("MeasurementWidget_SquareUSFeet", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_SquareYards {
            get {
                return ResourceManager.GetString("MeasurementWidget_SquareYards", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Unit {
            get {
                return ResourceManager.GetString("MeasurementWidget_Unit", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_USFeet {
            get {
                return ResourceManager.GetString("MeasurementWidget_USFeet", resourceCulture);
            }
        }
        
        public static string MeasurementWidget_Yards {
            get {
                return ResourceManager.GetString("MeasurementWidget_Yards", resourceCulture);
            }
        }
        
        public static string MenuHeader_ClearDataTooltip {
            get {
                return ResourceManager.GetString("MenuHeader_ClearDataTooltip", resourceCulture);
            }
        }
        
        public static string MenuItem_Checklist {
            get {
                return ResourceManager.GetString("MenuItem_Checklist", resourceCulture);
            }
        }
        
        public static string MenuItem_Cockpit {
            get {
                return ResourceManager.GetString("MenuItem_Cockpit", resourceCulture);
            }
        }
        
        public static string MenuItem_CRM {
            get {
                return ResourceManager.GetString("MenuItem_CRM", resourceCulture);
            }
        }
        
        public static string MenuItem_ELS {
            get {
                return ResourceManager.GetString("MenuItem_ELS", resourceCulture);
            }
        }
        
        public static string MenuItem_Enforcement {
            get {
                return ResourceManager.GetString("MenuItem_Enforcement", resourceCulture);
            }
        }
        
        public static string MenuItem_Logistic {
            get {
                return ResourceManager.GetString("MenuItem_Logistic", resourceCulture);
            }
        }
        
        public static string MenuItem_Map {
            get {
                return ResourceManager.GetString("MenuItem_Map", resourceCulture);
            }
        }
        
        public static string MenuItem_Messages {
            get {
                return ResourceManager.GetString("MenuItem_Messages", resourceCulture);
            }
        }
    }
}
