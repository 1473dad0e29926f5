namespace Common.Resources {
    public partial class Resource {
        
        public static string Map_VisualOptionsPanel_InformationOnTheMap_ShowObjectLabels {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_InformationOnTheMap_ShowObjectLabels", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_InformationOnTheMap_ShowTacticalFormations {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_InformationOnTheMap_ShowTacticalFormations", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_InformationOnTheMap_TurnOnLayerSwipe {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_InformationOnTheMap_TurnOnLayerSwipe", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_InformationOnTheMap_TurnOnLayerSwipe_Warning {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_InformationOnTheMap_TurnOnLayerSwipe_Warning", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_ObjectVsMapVisibility {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_ObjectVsMapVisibility", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_SymbolsPresentation {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_SymbolsPresentation", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_SymbolsSize {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_SymbolsSize", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_Title {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_Title", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_UnitsStatus {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_UnitsStatus", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_UnitsStatus_Both {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_UnitsStatus_Both", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_UnitsStatus_Current {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_UnitsStatus_Current", resourceCulture);
            }
        }
        
        public static string Map_VisualOptionsPanel_UnitsStatus_Planned {
            get {
                return ResourceManager.GetString("Map_VisualOptionsPanel_UnitsStatus_Planned", resourceCulture);
            }
        }
        
        public static string Map_ZoomMissionButton_GoToLocationTooltip {
            get {
                return ResourceManager.GetString("Map_ZoomMissionButton_GoToLocationTooltip", resourceCulture);
            }
        }
        
        public static string Map_ZoomMissionButton_NoLocationTooltip {
            get {
                return ResourceManager.GetString("Map_ZoomMissionButton_NoLocationTooltip", resourceCulture);
            }
        }
        
        public static string MapBaseRemovalDialog_DialogContent {
            get {
                return ResourceManager.GetString("MapBaseRemovalDialog_DialogContent", resourceCulture);
            }
        }
        
        public static string MapBaseRemovalDialog_DialogTitle {
            get {
                return ResourceManager.GetString("MapBaseRemovalDialog_DialogTitle", resourceCulture);
            }
        }
        
        public static string MapBaseRemovalDialog_No {
            get {
                return ResourceManager.GetString("MapBaseRemovalDialog_No", resourceCulture);
            }
        }
        
        public static string MapBaseRemovalDialog_Yes {
            get {
                return ResourceManager.GetString("MapBaseRemovalDialog_Yes", resourceCulture);
            }
        }
        
        public static string MapBriefingAlarm_Title {
            get {
                return ResourceManager.GetString("MapBriefingAlarm_Title", resourceCulture);
            }
        }
        
        public static string MapCrisisAlarm_CrisisTitle {
            get {
                return ResourceManager.GetString("MapCrisisAlarm_CrisisTitle", resourceCulture);
            }
        }
        
        public static string MapCrisisAlarm_PrecrisisTitle {
            get {
                return ResourceManager.GetString("MapCrisisAlarm_PrecrisisTitle", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Analysis {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Analysis", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Delete {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Delete", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Edit {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Edit", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_ExportToKml {
            get {
                return ResourceManager.GetString("MapDrawingWidget_ExportToKml", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Group {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Group", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Info {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Info", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Layers {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Layers", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_LivePositionDialog {
            get {
                return ResourceManager.GetString("MapDrawingWidget_LivePositionDialog", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Lock {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Lock", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_ResetRotation {
            get {
                return ResourceManager.GetString("MapDrawingWidget_ResetRotation", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Ungroup {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Ungroup", resourceCulture);
            }
        }
        
        public static string MapDrawingWidget_Url {
            get {
                return ResourceManager.GetString("MapDrawingWidget_Url", resourceCulture);
            }
        }
        
        public static string MapExportToolbar_Cancel {
            get {
                return ResourceManager.GetString("MapExportToolbar_Cancel", resourceCulture);
            }
        }
        
        public static string MapExportToolbar_ElementCount {
            get {
                return ResourceManager.GetString("MapExportToolbar_ElementCount", resourceCulture);
            }
        }
        
        public static string MapExportToolbar_Export {
            get {
                return ResourceManager.GetString("MapExportToolbar_Export", resourceCulture);
            }
        }
        
        public static string MapFader_Both {
            get {
                return ResourceManager.GetString("MapFader_Both", resourceCulture);
            }
        }
        
        public static string MapFader_MapOnly {
            get {
                return ResourceManager.GetString("MapFader_MapOnly", resourceCulture);
            }
        }
        
        public static string MapFader_SymbolsOnly {
            get {
                return ResourceManager.GetString("MapFader_SymbolsOnly", resourceCulture);
            }
        }
        
        public static string MapFinishStreamDialog_Content {
            get {
                return ResourceManager.GetString("MapFinishStreamDialog_Content", resourceCulture);
            }
        }
        
        public static string MapFinishStreamDialog_FinishButton {
            get {
                return ResourceManager.GetString("MapFinishStreamDialog_FinishButton", resourceCulture);
            }
        }
        
        public static string MapFinishStreamDialog_Title {
            get {
                return ResourceManager.GetString("MapFinishStreamDialog_Title", resourceCulture);
            }
        }
        
        public static string MapForm_AddMap {
            get {
                return ResourceManager.GetString("MapForm_AddMap", resourceCulture);
            }
        }
        
        public static string MapForm_Cancel {
            get {
                return ResourceManager.GetString("MapForm_Cancel", resourceCulture);
            }
        }
        
        public static string MapForm_MapCreating {
            get {
                return ResourceManager.GetString("MapForm_MapCreating", resourceCulture);
            }
        }
        
        public static string MapForm_MapNameIsAlreadyTaken {
            get {
                return ResourceManager.GetString("MapForm_MapNameIsAlreadyTaken", resourceCulture);
            }
        }
        
        public static string MapForm_NameLabel {
            get {
                return ResourceManager.GetString("MapForm_NameLabel", resourceCulture);
            }
        }
        
        public static string MapGrid_ExistingMap {
            get {
                return ResourceManager.GetString("MapGrid_ExistingMap", resourceCulture);
            }
        }
        
        public static string MapLayers_CurrentLayers {
            get {
                return ResourceManager.GetString("MapLayers_CurrentLayers", resourceCulture);
            }
        }
        
        public static string MapLayers_Visibility {
            get {
                return ResourceManager.GetString("MapLayers_Visibility", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilter_AccessGranted {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilter_AccessGranted", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilter_Author {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilter_Author", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilter_From {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilter_From", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilter_LayerType {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilter_LayerType", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilter_SortName {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilter_SortName", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilter_To {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilter_To", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilters_OrderAscending {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilters_OrderAscending", resourceCulture);
            }
        }
        
        public static string MapLayersArcgisFilters_OrderDescending {
            get {
                return ResourceManager.GetString("MapLayersArcgisFilters_OrderDescending", resourceCulture);
            }
        }
        
        public static string MapLayersDescription_Credits {
            get {
                return ResourceManager.GetString("MapLayersDescription_Credits", resourceCulture);
            }
        }
        
        public static string MapLayersDescription_Credits_NoAcknowledgements {
            get {
                return ResourceManager.GetString("MapLayersDescription_Credits_NoAcknowledgements", resourceCulture);
            }
        }
        
        public static string MapLayersDescription_DescriptionLabel {
            get {
                return ResourceManager.GetString("MapLayersDescription_DescriptionLabel", resourceCulture);
            }
        }
        
        public static string MapLayersDescription_OwnerLabel {
            get {
                return ResourceManager.GetString("MapLayersDescription_OwnerLabel", resourceCulture);
            }
        }
        
        public static string MapLayersDescription_TermsOfUse {
            get {
                return ResourceManager.GetString("MapLayersDescription_TermsOfUse", resourceCulture);
            }
        }
        
        public static string MapLayersDescription_TermsOfUse_NoLimitationProvided {
            get {
                return ResourceManager.GetString("MapLayersDescription_TermsOfUse_NoLimitationProvided", resourceCulture);
            }
        }
        
        public static string MapLayersDescription_UpdatedLabel {
            get {
                return ResourceManager.GetString("MapLayersDescription_UpdatedLabel", resourceCulture);
            }
        }
        
        public static string MapLayersGrid_Visibility {
            get {
                return ResourceManager.GetString("MapLayersGrid_Visibility", resourceCulture);
            }
        }
        
        public static string MapLayersGridItem_100Percent {
            get {
                return ResourceManager.GetString("MapLayersGridItem_100Percent", resourceCulture);
            }
        }
        
        public static string MapLayersGridItem_25Percent {
            get {
                return ResourceManager.GetString("MapLayersGridItem_25Percent", resourceCulture);
            }
        }
        
        public static string MapLayersGridItem_50Percent {
            get {
                return ResourceManager.GetString("MapLayersGridItem_50Percent", resourceCulture);
            }
        }
        
        public static string MapLayersGridItem_75Percent {
            get {
                return ResourceManager.GetString("MapLayersGridItem_75Percent", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_AddLayers {
            get {
                return ResourceManager.GetString("MapLayersHeader_AddLayers", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_AddUserLayerGroupLabel {
            get {
                return ResourceManager.GetString("MapLayersHeader_AddUserLayerGroupLabel", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_AddUserLayerLabel {
            get {
                return ResourceManager.GetString("MapLayersHeader_AddUserLayerLabel", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_ArcgisLayersButtonLabel {
            get {
                return ResourceManager.GetString("MapLayersHeader_ArcgisLayersButtonLabel", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_FromShapefileLabel {
            get {
                return ResourceManager.GetString("MapLayersHeader_FromShapefileLabel", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_FromUrlLabel {
            get {
                return ResourceManager.GetString("MapLayersHeader_FromUrlLabel", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_LayersLabel {
            get {
                return ResourceManager.GetString("MapLayersHeader_LayersLabel", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_MyLayers {
            get {
                return ResourceManager.GetString("MapLayersHeader_MyLayers", resourceCulture);
            }
        }
        
        public static string MapLayersHeader_VisibilityLabel {
            get {
                return ResourceManager.GetString("MapLayersHeader_VisibilityLabel", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Basemap_LightTitle {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Basemap_LightTitle", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Basemaps_Add {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Basemaps_Add", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Bookmarks {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Bookmarks", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Bookmarks_Add {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Bookmarks_Add", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Bookmarks_NameTakenMessage {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Bookmarks_NameTakenMessage", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Bookmarks_NameTakenTitle {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Bookmarks_NameTakenTitle", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Bookmarks_Remove {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Bookmarks_Remove", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Bookmarks_RemoveConfirmation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Bookmarks_RemoveConfirmation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Bookmarks_Rename {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Bookmarks_Rename", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layer_Inaccessible {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layer_Inaccessible", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Add {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Add", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_ClearMapData {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_ClearMapData", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_ClearMapDataConfirmation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_ClearMapDataConfirmation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_DeleteFromServerConfirmation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_DeleteFromServerConfirmation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Description_More {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Description_More", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Description_UpdatedBy {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Description_UpdatedBy", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_GroupLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_GroupLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_GroupLayers_Edit {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_GroupLayers_Edit", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_GroupLayers_NewGroup {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_GroupLayers_NewGroup", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_GroupLayers_RemoveFromGroup {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_GroupLayers_RemoveFromGroup", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_IncompatibleSpatialReferenceMessage {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_IncompatibleSpatialReferenceMessage", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Legend {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Legend", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_MacsToneMapping_Gamma {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_MacsToneMapping_Gamma", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_MacsToneMapping_Max {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_MacsToneMapping_Max", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_MacsToneMapping_Min {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_MacsToneMapping_Min", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_MacsToneMapping_Reset {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_MacsToneMapping_Reset", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_RefreshTime {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_RefreshTime", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_RefreshTimeSeconds {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_RefreshTimeSeconds", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_ClassicSymbols {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_ClassicSymbols", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_Clustering {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_Clustering", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_DrawingStyle {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_DrawingStyle", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_Labels {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_Labels", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_LabelsTextStyle {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_LabelsTextStyle", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_Popups {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_Popups", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_Presentation {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_Presentation", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_Rename {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_Rename", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_SymbolFillColor {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_SymbolFillColor", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_SymbolSize {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_SymbolSize", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_SymbolStyle {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_SymbolStyle", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Settings_VectorSymbols {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Settings_VectorSymbols", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_Table {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_Table", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_UseAsBasemap {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_UseAsBasemap", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_ZoomToContent {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_ZoomToContent", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_Layers_ZoomToContentUnavailable {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_Layers_ZoomToContentUnavailable", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_AddedToCurrentLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_AddedToCurrentLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_AddLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_AddLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_All {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_All", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_AllMyContent {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_AllMyContent", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateCreated {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateCreated", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_CustomRange {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_CustomRange", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_CustomRange_DateFrom {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_CustomRange_DateFrom", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_CustomRange_DateTo {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_CustomRange_DateTo", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Last30Days {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Last30Days", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Last7Days {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Last7Days", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Today {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Today", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Yesterday {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_DateModified_Yesterday", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_FilterList {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_FilterList", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Folders {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Folders", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_ItemType {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_ItemType", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_FeatureLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_FeatureLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_ImageryLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_ImageryLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_MapImageLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_MapImageLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_TileLayers {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_ItemType_TileLayers", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_ResetAllFilters {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_ResetAllFilters", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_RootFolder {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_RootFolder", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_SelectedTagsCount {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_SelectedTagsCount", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Shared {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Shared", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithEveryone {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithEveryone", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithGroups {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithGroups", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithNoOne {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithNoOne", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithOrganization {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Shared_WithOrganization", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Status {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Status", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Status_Authoritative {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Status_Authoritative", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Status_Deprecated {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Status_Deprecated", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_Filters_Tags {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_Filters_Tags", resourceCulture);
            }
        }
        
        public static string MapLeftSideMenu_LayersPanel_Add_ItemsFound {
            get {
                return ResourceManager.GetString("MapLeftSideMenu_LayersPanel_Add_ItemsFound", resourceCulture);
            }
        }
    }
}
