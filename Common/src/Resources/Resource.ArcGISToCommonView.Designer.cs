namespace Common.Resources {
    using System;
    
    
    public partial class Resource {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Authentication_Succes_Anonymous ähnelt.
        /// </summary>
        public static string ArcGIS_Authentication_Succes_Anonymous {
            get {
                return ResourceManager.GetString("ArcGIS_Authentication_Succes_Anonymous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_Anonymous ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Anonymous {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Anonymous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_ArcGISEnterprise ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_ArcGISEnterprise {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_ArcGISEnterprise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_ArcGISOnline ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_ArcGISOnline {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_ArcGISOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_Authentication_InvalidServerUrl ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Authentication_InvalidServerUrl {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Authentication_InvalidServerUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_Authentication_Status ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Authentication_Status {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Authentication_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung fehlgeschlagen ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Failed {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung wird hergestellt ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_In_Progress {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_In_Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_Portal_Status ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Portal_Status {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Portal_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_Retry_SignIn ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Retry_SignIn {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Retry_SignIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_SignIn_ArcGISOnline ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_SignIn_ArcGISOnline {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_SignIn_ArcGISOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_SignOut_ArcGISOnline ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_SignOut_ArcGISOnline {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_SignOut_ArcGISOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung erfolgreich ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Success {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS_Connection_Status_Tooltip ähnelt.
        /// </summary>
        public static string ArcGIS_Connection_Status_Tooltip {
            get {
                return ResourceManager.GetString("ArcGIS_Connection_Status_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGISConnectionTargetEnum_ArcGISEnterprise_SSO ähnelt.
        /// </summary>
        public static string ArcGISConnectionTargetEnum_ArcGISEnterprise_SSO {
            get {
                return ResourceManager.GetString("ArcGISConnectionTargetEnum_ArcGISEnterprise_SSO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS Online ähnelt.
        /// </summary>
        public static string ArcGISConnectionTargetEnum_ArcGISOnline {
            get {
                return ResourceManager.GetString("ArcGISConnectionTargetEnum_ArcGISOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGISConnectionTargetEnum_None ähnelt.
        /// </summary>
        public static string ArcGISConnectionTargetEnum_None {
            get {
                return ResourceManager.GetString("ArcGISConnectionTargetEnum_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anwendungs-ID ähnelt.
        /// </summary>
        public static string ArcgisForm_AppId {
            get {
                return ResourceManager.GetString("ArcgisForm_AppId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen ArcGIS-Karte ähnelt.
        /// </summary>
        public static string ArcgisForm_ArcgisFormTitle {
            get {
                return ResourceManager.GetString("ArcgisForm_ArcgisFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Demografien ähnelt.
        /// </summary>
        public static string ArcgisForm_Demographics {
            get {
                return ResourceManager.GetString("ArcgisForm_Demographics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Test für ArcGIS Enterprise ist fehlgeschlagen ähnelt.
        /// </summary>
        public static string ArcgisForm_Enterprise_Failed_Test {
            get {
                return ResourceManager.GetString("ArcgisForm_Enterprise_Failed_Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Test für ArcGIS Enterprise war erfolgreich ähnelt.
        /// </summary>
        public static string ArcgisForm_Enterprise_Successfull_Test {
            get {
                return ResourceManager.GetString("ArcgisForm_Enterprise_Successfull_Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geo ähnelt.
        /// </summary>
        public static string ArcgisForm_Geo {
            get {
                return ResourceManager.GetString("ArcgisForm_Geo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS Lizenz ist ähnelt.
        /// </summary>
        public static string ArcgisForm_IsArcgisLicense {
            get {
                return ResourceManager.GetString("ArcgisForm_IsArcgisLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IsGeometryServiceDefault ähnelt.
        /// </summary>
        public static string ArcgisForm_IsGeometryServiceDefault {
            get {
                return ResourceManager.GetString("ArcgisForm_IsGeometryServiceDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IsLocatorDefault ist ähnelt.
        /// </summary>
        public static string ArcgisForm_IsLocatorDefault {
            get {
                return ResourceManager.GetString("ArcgisForm_IsLocatorDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IsMinimap ist ähnelt.
        /// </summary>
        public static string ArcgisForm_IsMinimap {
            get {
                return ResourceManager.GetString("ArcgisForm_IsMinimap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ist ähnelt.
        /// </summary>
        public static string ArcgisForm_IsStatus {
            get {
                return ResourceManager.GetString("ArcgisForm_IsStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Windows-Authentifizierung ist ähnelt.
        /// </summary>
        public static string ArcgisForm_IsWindowsAuthentication {
            get {
                return ResourceManager.GetString("ArcgisForm_IsWindowsAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LocatorDefaultCity ist ähnelt.
        /// </summary>
        public static string ArcgisForm_LocatorDefaultCity {
            get {
                return ResourceManager.GetString("ArcgisForm_LocatorDefaultCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Portal-Standardeinstellungen ähnelt.
        /// </summary>
        public static string ArcgisForm_PortalDefault {
            get {
                return ResourceManager.GetString("ArcgisForm_PortalDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GIS-Server-URLs ähnelt.
        /// </summary>
        public static string ArcgisForm_PortalPath {
            get {
                return ResourceManager.GetString("ArcgisForm_PortalPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die „Status“ URL ähnelt.
        /// </summary>
        public static string ArcgisForm_StatusUrl {
            get {
                return ResourceManager.GetString("ArcgisForm_StatusUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Token-Service-URL ähnelt.
        /// </summary>
        public static string ArcgisForm_TokenServiceUrl {
            get {
                return ResourceManager.GetString("ArcgisForm_TokenServiceUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcgisForm_UseArcgisLicense ähnelt.
        /// </summary>
        public static string ArcgisForm_UseArcgisLicense {
            get {
                return ResourceManager.GetString("ArcgisForm_UseArcgisLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zoomstufe ähnelt.
        /// </summary>
        public static string ArcgisForm_ZoomLevelDown {
            get {
                return ResourceManager.GetString("ArcgisForm_ZoomLevelDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zoomstufe ähnelt.
        /// </summary>
        public static string ArcgisForm_ZoomLevelUp {
            get {
                return ResourceManager.GetString("ArcgisForm_ZoomLevelUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS Online ähnelt.
        /// </summary>
        public static string ArcGisLayers_ArcGisOnline {
            get {
                return ResourceManager.GetString("ArcGisLayers_ArcGisOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die „Eigene Inhalte“ ähnelt.
        /// </summary>
        public static string ArcGisLayers_MyContent {
            get {
                return ResourceManager.GetString("ArcGisLayers_MyContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Meine Favoriten ähnelt.
        /// </summary>
        public static string ArcGisLayers_MyFavorites {
            get {
                return ResourceManager.GetString("ArcGisLayers_MyFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Organisationsbezogene Inhalte ähnelt.
        /// </summary>
        public static string ArcGisLayers_MyOrganization {
            get {
                return ResourceManager.GetString("ArcGisLayers_MyOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Innerhalb des Kartenbereichs ähnelt.
        /// </summary>
        public static string ArcGisLayers_WithinMapArea {
            get {
                return ResourceManager.GetString("ArcGisLayers_WithinMapArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzstellen nach Lage ähnelt.
        /// </summary>
        public static string Area_Subreport_1 {
            get {
                return ResourceManager.GetString("Area_Subreport_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzstellen nach Ort/Straße ähnelt.
        /// </summary>
        public static string Area_Subreport_2 {
            get {
                return ResourceManager.GetString("Area_Subreport_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzstellen ähnelt.
        /// </summary>
        public static string Area_Subreport_3 {
            get {
                return ResourceManager.GetString("Area_Subreport_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ergebnisse nach Lage ähnelt.
        /// </summary>
        public static string Area_Subreport_4 {
            get {
                return ResourceManager.GetString("Area_Subreport_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ergebnisse nach Ort/Straße ähnelt.
        /// </summary>
        public static string Area_Subreport_5 {
            get {
                return ResourceManager.GetString("Area_Subreport_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ergebnisse ähnelt.
        /// </summary>
        public static string Area_Subreport_6 {
            get {
                return ResourceManager.GetString("Area_Subreport_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Subdisposition/Kanal-Label ähnelt.
        /// </summary>
        public static string AreaOverviewReport_SubsectorsChannelsLabel {
            get {
                return ResourceManager.GetString("AreaOverviewReport_SubsectorsChannelsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DRK OV ähnelt.
        /// </summary>
        public static string Army {
            get {
                return ResourceManager.GetString("Army", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchtest du den Vorgang jetzt ausfüllen? ähnelt.
        /// </summary>
        public static string AskForFilling {
            get {
                return ResourceManager.GetString("AskForFilling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuanmelden ähnelt.
        /// </summary>
        public static string AuthenticationWrapper_SynchronizationConnectionErrorButtonText {
            get {
                return ResourceManager.GetString("AuthenticationWrapper_SynchronizationConnectionErrorButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronisierung gestoppt ähnelt.
        /// </summary>
        public static string AuthenticationWrapper_SynchronizationConnectionErrorHeader {
            get {
                return ResourceManager.GetString("AuthenticationWrapper_SynchronizationConnectionErrorHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Verbindung zur Datenbank zur Synchronisierung konnte nicht hergestellt werden. Bitte melden Sie sich neu an ähnelt.
        /// </summary>
        public static string AuthenticationWrapper_SynchronizationConnectionErrorText {
            get {
                return ResourceManager.GetString("AuthenticationWrapper_SynchronizationConnectionErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alternative Basiskarte hinzufügen ähnelt.
        /// </summary>
        public static string BasemapForm_AddAlternativeBasemap {
            get {
                return ResourceManager.GetString("BasemapForm_AddAlternativeBasemap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Basiskarte ähnelt.
        /// </summary>
        public static string BasemapForm_BasemapFormTitle {
            get {
                return ResourceManager.GetString("BasemapForm_BasemapFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alternative Basisebene bearbeiten ähnelt.
        /// </summary>
        public static string BasemapForm_ChangeAlternativeBasemap {
            get {
                return ResourceManager.GetString("BasemapForm_ChangeAlternativeBasemap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Karte auswählen ähnelt.
        /// </summary>
        public static string BasemapForm_ChangeBasemap {
            get {
                return ResourceManager.GetString("BasemapForm_ChangeBasemap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS ähnelt.
        /// </summary>
        public static string BasemapMapDialog_ArcGIS {
            get {
                return ResourceManager.GetString("BasemapMapDialog_ArcGIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GeoPORTAL ähnelt.
        /// </summary>
        public static string BasemapMapDialog_GeoPORTAL {
            get {
                return ResourceManager.GetString("BasemapMapDialog_GeoPORTAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adding External Services ähnelt.
        /// </summary>
        public static string BasemapMapDialog_Title {
            get {
                return ResourceManager.GetString("BasemapMapDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ArcGIS-Portale ähnelt.
        /// </summary>
        public static string BasemapMenuPanel_ArcgisPortalsList {
            get {
                return ResourceManager.GetString("BasemapMenuPanel_ArcgisPortalsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Favoriten ähnelt.
        /// </summary>
        public static string BasemapMenuPanel_FavoritesList {
            get {
                return ResourceManager.GetString("BasemapMenuPanel_FavoritesList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter ähnelt.
        /// </summary>
        public static string BasemapMenuPanel_Filter {
            get {
                return ResourceManager.GetString("BasemapMenuPanel_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ebenen ähnelt.
        /// </summary>
        public static string BasemapMenuPanel_LayersList {
            get {
                return ResourceManager.GetString("BasemapMenuPanel_LayersList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Treffer gefunden ähnelt.
        /// </summary>
        public static string BasemapMenuPanel_NoElements {
            get {
                return ResourceManager.GetString("BasemapMenuPanel_NoElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Offline-Karte ähnelt.
        /// </summary>
        public static string BasemapMenuPanel_OfflinesList {
            get {
                return ResourceManager.GetString("BasemapMenuPanel_OfflinesList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählte Basenkarte ähnelt.
        /// </summary>
        public static string BasemapMenuPanel_SelectedBasemap {
            get {
                return ResourceManager.GetString("BasemapMenuPanel_SelectedBasemap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Blockierte Dateierweiterung hinzufügen ähnelt.
        /// </summary>
        public static string BlockedFileExtension_Add_Title {
            get {
                return ResourceManager.GetString("BlockedFileExtension_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beim Hinzufügen von Anhängen ist ein Fehler aufgetreten, weil bei der Erweiterung &apos;{0}&apos; ein Fehler aufgetreten ist ähnelt.
        /// </summary>
        public static string BlockedFileExtension_BlockedAttachmentsInformation {
            get {
                return ResourceManager.GetString("BlockedFileExtension_BlockedAttachmentsInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beim Hinzufügen der Dokumente ist ein Fehler aufgetreten, weil bei der Erweiterung &apos;{0}&apos; ein Fehler aufgetreten ist ähnelt.
        /// </summary>
        public static string BlockedFileExtension_BlockedDocumentsInformation {
            get {
                return ResourceManager.GetString("BlockedFileExtension_BlockedDocumentsInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Blockierte Dateierweiterung verwalten ähnelt.
        /// </summary>
        public static string BlockedFileExtension_Edit_Title {
            get {
                return ResourceManager.GetString("BlockedFileExtension_Edit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweiterung ähnelt.
        /// </summary>
        public static string BlockedFileExtension_Extension {
            get {
                return ResourceManager.GetString("BlockedFileExtension_Extension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinweis: Geben Sie die Bosch-Kennung bzw. die ID im Format 123-XYZ ein. ähnelt.
        /// </summary>
        public static string Bosch_Details {
            get {
                return ResourceManager.GetString("Bosch_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bosch_Title ähnelt.
        /// </summary>
        public static string Bosch_Title {
            get {
                return ResourceManager.GetString("Bosch_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wache in Bereitschaft versetzen aufheben? ähnelt.
        /// </summary>
        public static string BriefingAlarm_Revoked {
            get {
                return ResourceManager.GetString("BriefingAlarm_Revoked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wache in Bereitschaft versetzen? ähnelt.
        /// </summary>
        public static string BriefingAlarm_Set {
            get {
                return ResourceManager.GetString("BriefingAlarm_Set", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wache in Bereitschaft versetzen ähnelt.
        /// </summary>
        public static string BriefingAlarmDialog_Title {
            get {
                return ResourceManager.GetString("BriefingAlarmDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kürzel ähnelt.
        /// </summary>
        public static string Building_Abbreviation {
            get {
                return ResourceManager.GetString("Building_Abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ort ähnelt.
        /// </summary>
        public static string Building_City {
            get {
                return ResourceManager.GetString("Building_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail-Adresse ähnelt.
        /// </summary>
        public static string Building_Email {
            get {
                return ResourceManager.GetString("Building_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fax ähnelt.
        /// </summary>
        public static string Building_Fax {
            get {
                return ResourceManager.GetString("Building_Fax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Building_Name {
            get {
                return ResourceManager.GetString("Building_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telefon ähnelt.
        /// </summary>
        public static string Building_Phone {
            get {
                return ResourceManager.GetString("Building_Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Postleitzahl ähnelt.
        /// </summary>
        public static string Building_PostCode {
            get {
                return ResourceManager.GetString("Building_PostCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Straße ähnelt.
        /// </summary>
        public static string Building_Street {
            get {
                return ResourceManager.GetString("Building_Street", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hausnummer ähnelt.
        /// </summary>
        public static string Building_StreetNo {
            get {
                return ResourceManager.GetString("Building_StreetNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Symbol ähnelt.
        /// </summary>
        public static string Building_Symbol {
            get {
                return ResourceManager.GetString("Building_Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzufügen ähnelt.
        /// </summary>
        public static string Button_Add {
            get {
                return ResourceManager.GetString("Button_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen ähnelt.
        /// </summary>
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schließen ähnelt.
        /// </summary>
        public static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string Button_Delete {
            get {
                return ResourceManager.GetString("Button_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikat ähnelt.
        /// </summary>
        public static string Button_Duplicate {
            get {
                return ResourceManager.GetString("Button_Duplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeiten ähnelt.
        /// </summary>
        public static string Button_Edit {
            get {
                return ResourceManager.GetString("Button_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exportieren ähnelt.
        /// </summary>
        public static string Button_Export {
            get {
                return ResourceManager.GetString("Button_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importieren ähnelt.
        /// </summary>
        public static string Button_Import {
            get {
                return ResourceManager.GetString("Button_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abmelden ähnelt.
        /// </summary>
        public static string Button_Logout {
            get {
                return ResourceManager.GetString("Button_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Andere Benutzer abmelden ähnelt.
        /// </summary>
        public static string Button_LogoutOtherUser {
            get {
                return ResourceManager.GetString("Button_LogoutOtherUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string Button_Ok {
            get {
                return ResourceManager.GetString("Button_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erneut abrufen ähnelt.
        /// </summary>
        public static string Button_Refetch {
            get {
                return ResourceManager.GetString("Button_Refetch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktualisieren ähnelt.
        /// </summary>
        public static string Button_Refresh {
            get {
                return ResourceManager.GetString("Button_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichern ähnelt.
        /// </summary>
        public static string Button_Save {
            get {
                return ResourceManager.GetString("Button_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suchen ähnelt.
        /// </summary>
        public static string Button_Search {
            get {
                return ResourceManager.GetString("Button_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle auswählen ähnelt.
        /// </summary>
        public static string Button_SelectAll {
            get {
                return ResourceManager.GetString("Button_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Senden ähnelt.
        /// </summary>
        public static string Button_Send {
            get {
                return ResourceManager.GetString("Button_Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auswahl aufheben ähnelt.
        /// </summary>
        public static string Button_UnselectAll {
            get {
                return ResourceManager.GetString("Button_UnselectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bytes ähnelt.
        /// </summary>
        public static string Bytes {
            get {
                return ResourceManager.GetString("Bytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergeordnete Kategorie ähnelt.
        /// </summary>
        public static string Categroy_Parent {
            get {
                return ResourceManager.GetString("Categroy_Parent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einträge hinzufügen ähnelt.
        /// </summary>
        public static string CheckList_Add {
            get {
                return ResourceManager.GetString("CheckList_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Checkliste automatisch hinzufügen bei Einsatz-Keyword-Übereinstimmung ähnelt.
        /// </summary>
        public static string CheckList_AddOnMissionKeywordMatch {
            get {
                return ResourceManager.GetString("CheckList_AddOnMissionKeywordMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung ähnelt.
        /// </summary>
        public static string CheckList_Description {
            get {
                return ResourceManager.GetString("CheckList_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nur lesbarer Abschnitt ähnelt.
        /// </summary>
        public static string CheckList_EditOnlySection {
            get {
                return ResourceManager.GetString("CheckList_EditOnlySection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag ähnelt.
        /// </summary>
        public static string CheckList_ItemName {
            get {
                return ResourceManager.GetString("CheckList_ItemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintragsname ist erforderlich ähnelt.
        /// </summary>
        public static string CheckList_ItemNameRequired {
            get {
                return ResourceManager.GetString("CheckList_ItemNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einträge ähnelt.
        /// </summary>
        public static string CheckList_Items {
            get {
                return ResourceManager.GetString("CheckList_Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hauptdaten ähnelt.
        /// </summary>
        public static string CheckList_MainData {
            get {
                return ResourceManager.GetString("CheckList_MainData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatz-Keyword ähnelt.
        /// </summary>
        public static string CheckList_MissionKeyword {
            get {
                return ResourceManager.GetString("CheckList_MissionKeyword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string CheckList_Name {
            get {
                return ResourceManager.GetString("CheckList_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Einsatzchecklisten vorhanden ähnelt.
        /// </summary>
        public static string Checklist_NoChecklistsAvailable {
            get {
                return ResourceManager.GetString("Checklist_NoChecklistsAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzugefügt ähnelt.
        /// </summary>
        public static string CheckList_Note_AddedHeader {
            get {
                return ResourceManager.GetString("CheckList_Note_AddedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die von ähnelt.
        /// </summary>
        public static string CheckList_Note_By {
            get {
                return ResourceManager.GetString("CheckList_Note_By", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Markiert ähnelt.
        /// </summary>
        public static string CheckList_Note_Checked {
            get {
                return ResourceManager.GetString("CheckList_Note_Checked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gelöscht ähnelt.
        /// </summary>
        public static string CheckList_Note_DeletedHeader {
            get {
                return ResourceManager.GetString("CheckList_Note_DeletedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung geändert ähnelt.
        /// </summary>
        public static string CheckList_Note_DescriptionChanged {
            get {
                return ResourceManager.GetString("CheckList_Note_DescriptionChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checkliste ähnelt.
        /// </summary>
        public static string CheckList_Note_Header {
            get {
                return ResourceManager.GetString("CheckList_Note_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag hinzugefügt ähnelt.
        /// </summary>
        public static string CheckList_Note_ItemAdded {
            get {
                return ResourceManager.GetString("CheckList_Note_ItemAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag geändert ähnelt.
        /// </summary>
        public static string CheckList_Note_ItemChanged {
            get {
                return ResourceManager.GetString("CheckList_Note_ItemChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag gelöscht ähnelt.
        /// </summary>
        public static string CheckList_Note_ItemRemoved {
            get {
                return ResourceManager.GetString("CheckList_Note_ItemRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag umbenannt ähnelt.
        /// </summary>
        public static string CheckList_Note_ItemRenamed {
            get {
                return ResourceManager.GetString("CheckList_Note_ItemRenamed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name geändert ähnelt.
        /// </summary>
        public static string CheckList_Note_NameChanged {
            get {
                return ResourceManager.GetString("CheckList_Note_NameChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rolle zugewiesen ähnelt.
        /// </summary>
        public static string CheckList_Note_RoleAdded {
            get {
                return ResourceManager.GetString("CheckList_Note_RoleAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rolle abgewiesen ähnelt.
        /// </summary>
        public static string CheckList_Note_RoleRemoved {
            get {
                return ResourceManager.GetString("CheckList_Note_RoleRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Markierung aufgehoben ähnelt.
        /// </summary>
        public static string CheckList_Note_Unchecked {
            get {
                return ResourceManager.GetString("CheckList_Note_Unchecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine verfügbaren Vorlagen ähnelt.
        /// </summary>
        public static string Checklist_NoTemplatesAvailable {
            get {
                return ResourceManager.GetString("Checklist_NoTemplatesAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Individueller Abschnitt ähnelt.
        /// </summary>
        public static string CheckList_OwnSection {
            get {
                return ResourceManager.GetString("CheckList_OwnSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rollen ähnelt.
        /// </summary>
        public static string CheckList_Roles {
            get {
                return ResourceManager.GetString("CheckList_Roles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Allen zuweisen ähnelt.
        /// </summary>
        public static string CheckList_RolesAll {
            get {
                return ResourceManager.GetString("CheckList_RolesAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Niemandem zuweisen ähnelt.
        /// </summary>
        public static string CheckList_RolesNone {
            get {
                return ResourceManager.GetString("CheckList_RolesNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintragsrollen sind erforderlich ähnelt.
        /// </summary>
        public static string CheckList_RolesRequired {
            get {
                return ResourceManager.GetString("CheckList_RolesRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checkliste für den Einsatz einrichten ähnelt.
        /// </summary>
        public static string Checklist_Setup {
            get {
                return ResourceManager.GetString("Checklist_Setup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unbenannt ähnelt.
        /// </summary>
        public static string CheckList_Unnamed {
            get {
                return ResourceManager.GetString("CheckList_Unnamed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler ähnelt.
        /// </summary>
        public static string BraneMex_Status_Error {
            get {
                return ResourceManager.GetString("BraneMex_Status_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warnung ähnelt.
        /// </summary>
        public static string Branemex_Status_IsStale {
            get {
                return ResourceManager.GetString("Branemex_Status_IsStale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string BraneMex_Status_Ok {
            get {
                return ResourceManager.GetString("BraneMex_Status_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warnung ähnelt.
        /// </summary>
        public static string BraneMex_Status_Warning {
            get {
                return ResourceManager.GetString("BraneMex_Status_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string CitiesList_Name {
            get {
                return ResourceManager.GetString("CitiesList_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktiv ähnelt.
        /// </summary>
        public static string ClientDataBaseState_Active {
            get {
                return ResourceManager.GetString("ClientDataBaseState_Active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error resetting DataBase ähnelt.
        /// </summary>
        public static string ClientDataBaseState_ErrorResettingDataBase {
            get {
                return ResourceManager.GetString("ClientDataBaseState_ErrorResettingDataBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Generating Events ähnelt.
        /// </summary>
        public static string ClientDataBaseState_GeneratingEvents {
            get {
                return ResourceManager.GetString("ClientDataBaseState_GeneratingEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inaktiv ähnelt.
        /// </summary>
        public static string ClientDataBaseState_InActive {
            get {
                return ResourceManager.GetString("ClientDataBaseState_InActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Resetting Database ähnelt.
        /// </summary>
        public static string ClientDataBaseState_ResettingDataBase {
            get {
                return ResourceManager.GetString("ClientDataBaseState_ResettingDataBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wartet auf die erste Synchronisierung ähnelt.
        /// </summary>
        public static string ClientDataBaseState_WaitingInitialSync {
            get {
                return ResourceManager.GetString("ClientDataBaseState_WaitingInitialSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schließen ähnelt.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bericht abschließen ähnelt.
        /// </summary>
        public static string Close_Report {
            get {
                return ResourceManager.GetString("Close_Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es wurde keine Datei zum Import ausgewählt. Bitte wählen Sie eine Datei aus. ähnelt.
        /// </summary>
        public static string CmdxImport_NoFileToImportError {
            get {
                return ResourceManager.GetString("CmdxImport_NoFileToImportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die ausgewählte Datei &apos;{0}&apos; verfügt nicht über die aktuelle CmdX Version. ähnelt.
        /// </summary>
        public static string CmdxImport_OlderVersionMessage {
            get {
                return ResourceManager.GetString("CmdxImport_OlderVersionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die gewählte Datei entspricht nicht der erwarteten Dateiendung für diese Aktion. ähnelt.
        /// </summary>
        public static string CmdxImport_WrongExtensionForCmdx {
            get {
                return ResourceManager.GetString("CmdxImport_WrongExtensionForCmdx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Letzter Meldeeingang ähnelt.
        /// </summary>
        public static string Cockpit_Header_LastResourceAlert {
            get {
                return ResourceManager.GetString("Cockpit_Header_LastResourceAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzdauer ähnelt.
        /// </summary>
        public static string Cockpit_Header_MissionDuration {
            get {
                return ResourceManager.GetString("Cockpit_Header_MissionDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzbeginn ähnelt.
        /// </summary>
        public static string Cockpit_Header_MissionStart {
            get {
                return ResourceManager.GetString("Cockpit_Header_MissionStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hydranten verbergen ähnelt.
        /// </summary>
        public static string Cockpit_Map_HideHydrants {
            get {
                return ResourceManager.GetString("Cockpit_Map_HideHydrants", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ebene 1 ausblenden ähnelt.
        /// </summary>
        public static string Cockpit_Map_HideLayer1 {
            get {
                return ResourceManager.GetString("Cockpit_Map_HideLayer1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ebene 2 ausblenden ähnelt.
        /// </summary>
        public static string Cockpit_Map_HideLayer2 {
            get {
                return ResourceManager.GetString("Cockpit_Map_HideLayer2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ebene 1 zeigen ähnelt.
        /// </summary>
        public static string Cockpit_Map_ShowLayer1 {
            get {
                return ResourceManager.GetString("Cockpit_Map_ShowLayer1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ebene &apos;{0}&apos; mit ID &quot;{1}&quot; anzeigen ähnelt.
        /// </summary>
        public static string Cockpit_Map_ShowLayer2 {
            get {
                return ResourceManager.GetString("Cockpit_Map_ShowLayer2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PDF öffnen ähnelt.
        /// </summary>
        public static string Cockpit_OpenPdf {
            get {
                return ResourceManager.GetString("Cockpit_OpenPdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Externe ID ähnelt.
        /// </summary>
        public static string Common_ExternalId {
            get {
                return ResourceManager.GetString("Common_ExternalId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die wird geladen ähnelt.
        /// </summary>
        public static string Common_Loading {
            get {
                return ResourceManager.GetString("Common_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail ähnelt.
        /// </summary>
        public static string common_mail {
            get {
                return ResourceManager.GetString("common_mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telefon ähnelt.
        /// </summary>
        public static string Common_phone {
            get {
                return ResourceManager.GetString("Common_phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzer ist nicht mehr in der ausgewählten Rolle ähnelt.
        /// </summary>
        public static string Common_UserIsNoLongerInSelectedRole {
            get {
                return ResourceManager.GetString("Common_UserIsNoLongerInSelectedRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmiert ähnelt.
        /// </summary>
        public static string CommonEnum_Alarmed {
            get {
                return ResourceManager.GetString("CommonEnum_Alarmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verfügbar ähnelt.
        /// </summary>
        public static string CommonEnum_Available {
            get {
                return ResourceManager.GetString("CommonEnum_Available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pause ähnelt.
        /// </summary>
        public static string CommonEnum_Break {
            get {
                return ResourceManager.GetString("CommonEnum_Break", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Störung ähnelt.
        /// </summary>
        public static string CommonEnum_Defect {
            get {
                return ResourceManager.GetString("CommonEnum_Defect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmierung ähnelt.
        /// </summary>
        public static string CommonEnum_Dispatch {
            get {
                return ResourceManager.GetString("CommonEnum_Dispatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leer ähnelt.
        /// </summary>
        public static string CommonEnum_Empty {
            get {
                return ResourceManager.GetString("CommonEnum_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fertig ähnelt.
        /// </summary>
        public static string CommonEnum_Finished {
            get {
                return ResourceManager.GetString("CommonEnum_Finished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Im Einsatz ähnelt.
        /// </summary>
        public static string CommonEnum_InMission {
            get {
                return ResourceManager.GetString("CommonEnum_InMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Bereitstellung ähnelt.
        /// </summary>
        public static string CommonEnum_InStaging {
            get {
                return ResourceManager.GetString("CommonEnum_InStaging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatz ähnelt.
        /// </summary>
        public static string CommonEnum_Mission {
            get {
                return ResourceManager.GetString("CommonEnum_Mission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bei Abschluss ähnelt.
        /// </summary>
        public static string CommonEnum_OnFinished {
            get {
                return ResourceManager.GetString("CommonEnum_OnFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auf Distanz ähnelt.
        /// </summary>
        public static string CommonEnum_OnMarch {
            get {
                return ResourceManager.GetString("CommonEnum_OnMarch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Am Telefon ähnelt.
        /// </summary>
        public static string CommonEnum_OnPhone {
            get {
                return ResourceManager.GetString("CommonEnum_OnPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geplant ähnelt.
        /// </summary>
        public static string CommonEnum_Planned {
            get {
                return ResourceManager.GetString("CommonEnum_Planned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlafen ähnelt.
        /// </summary>
        public static string CommonEnum_Sleeping {
            get {
                return ResourceManager.GetString("CommonEnum_Sleeping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bereitstellung ähnelt.
        /// </summary>
        public static string CommonEnum_Staging {
            get {
                return ResourceManager.GetString("CommonEnum_Staging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Akzeptieren ähnelt.
        /// </summary>
        public static string CommonView_Accept {
            get {
                return ResourceManager.GetString("CommonView_Accept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzufügen ähnelt.
        /// </summary>
        public static string CommonView_Add {
            get {
                return ResourceManager.GetString("CommonView_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie wirklich fortfahren? ähnelt.
        /// </summary>
        public static string CommonView_AreYouSure {
            get {
                return ResourceManager.GetString("CommonView_AreYouSure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anhang ähnelt.
        /// </summary>
        public static string CommonView_Attachment {
            get {
                return ResourceManager.GetString("CommonView_Attachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen ähnelt.
        /// </summary>
        public static string CommonView_Cancel {
            get {
                return ResourceManager.GetString("CommonView_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Änderungen wurden erfolgreich gespeichert. ähnelt.
        /// </summary>
        public static string CommonView_ChangesSaveSuccessfully {
            get {
                return ResourceManager.GetString("CommonView_ChangesSaveSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auswählen ähnelt.
        /// </summary>
        public static string CommonView_Choose {
            get {
                return ResourceManager.GetString("CommonView_Choose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string CommonView_Clear {
            get {
                return ResourceManager.GetString("CommonView_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestätigen ähnelt.
        /// </summary>
        public static string CommonView_Confirm {
            get {
                return ResourceManager.GetString("CommonView_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestätigung ähnelt.
        /// </summary>
        public static string CommonView_Confirmation {
            get {
                return ResourceManager.GetString("CommonView_Confirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenbankexport ähnelt.
        /// </summary>
        public static string CommonView_DbExport {
            get {
                return ResourceManager.GetString("CommonView_DbExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ansicht Datenbankexports ähnelt.
        /// </summary>
        public static string CommonView_DbExport_View {
            get {
                return ResourceManager.GetString("CommonView_DbExport_View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string CommonView_Delete {
            get {
                return ResourceManager.GetString("CommonView_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumente ähnelt.
        /// </summary>
        public static string CommonView_Documents {
            get {
                return ResourceManager.GetString("CommonView_Documents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fertig ähnelt.
        /// </summary>
        public static string CommonView_Done {
            get {
                return ResourceManager.GetString("CommonView_Done", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Datensatz konnte nicht aktualisiert werden. ähnelt.
        /// </summary>
        public static string CommonView_EditError {
            get {
                return ResourceManager.GetString("CommonView_EditError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Datensatz wurde erfolgreich aktualisiert. ähnelt.
        /// </summary>
        public static string CommonView_EditSuccess {
            get {
                return ResourceManager.GetString("CommonView_EditSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein Fehler aufgetreten. Fehlermeldung: ähnelt.
        /// </summary>
        public static string CommonView_Error {
            get {
                return ResourceManager.GetString("CommonView_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export ähnelt.
        /// </summary>
        public static string CommonView_Export {
            get {
                return ResourceManager.GetString("CommonView_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In ähnelt.
        /// </summary>
        public static string CommonView_In {
            get {
                return ResourceManager.GetString("CommonView_In", resourceCulture);
            }
        }
    }
}
