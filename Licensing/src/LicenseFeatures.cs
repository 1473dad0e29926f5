namespace Licensing
{
  using System;
  using System.Collections.Generic;
  using Common.Enums.EntityEnums;
  using Common.Roles;
  using Licensing.Enums;
  using Newtonsoft.Json;

  /// <summary>
  /// Object with functions enabled based on the license.
  /// </summary>
  public class LicenseFeatures
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LicenseFeatures"/> class.
    /// </summary>
    public LicenseFeatures()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LicenseFeatures"/> class
    /// based on the license.
    /// </summary>
    /// <param name="license">License.</param>
    /// <param name="synchronizationRole">Synchronization Role.</param>
    public LicenseFeatures(License license, SynchronizationRoleEnum? synchronizationRole = null)
    {
      // Every switch is first set from the v1 rules. Only the properties that BuildFeaturesV2
      // assigns are then overwritten, so every switch always has a v1 value, even for a v2
      // licence.
      this.BuildFeaturesV1_3(license, synchronizationRole);

      // v2 features overwrite v1 ones
      if (license.Version.AsSpan()[..license.Version.IndexOf('.')].SequenceEqual("2".AsSpan()))
      {
        // This runs only when the text before the first '.' in Version is exactly "2". For
        // example, "2.0" and "2.15" qualify, but "12.0" and "20.1" do not. If Version has no '.',
        // IndexOf returns -1 and the range [..-1] throws, so Version must contain a dot.
        this.BuildFeaturesV2(license, synchronizationRole);
      }
    }

    /// <summary>
    /// Indicates that active users feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationActiveUsers { get; private set; }

    /// <summary>
    /// Indicates that abbreviation feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationAbbreviation { get; private set; }

    /// <summary>
    /// Indicates that Communication Devices feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationCommunicationDevices { get; private set; }

    /// <summary>
    /// Indicates that districts feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationDistricts { get; private set; }

    /// <summary>
    /// Indicates that message subtype feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationMessageSubType { get; private set; }

    /// <summary>
    /// Indicates that mission priority feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationMissionPriority { get; private set; }

    /// <summary>
    /// Indicates that organogram feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationOrganogram { get; private set; }

    /// <summary>
    /// Indicates that radio channel feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationRadioChannel { get; private set; }

    /// <summary>
    /// Indicates that reports logo feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationReportsLogo { get; private set; }

    /// <summary>
    /// Indicates that sector/department column feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSectorDepartmentColumn { get; private set; }

    /// <summary>
    /// Indicates that special equipment feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSpecialEquipment { get; private set; }

    /// <summary>
    /// Indicates that BraneMex feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSystemBranemex { get; private set; }

    /// <summary>
    /// Indicates that connection limit feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSystemConnectionLimit { get; private set; }

    /// <summary>
    /// Indicates that Google account feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSystemGoogleAccount { get; private set; }

    /// <summary>
    /// Indicates that monitor feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSystemMonitor { get; private set; }

    /// <summary>
    /// Indicates that other settings feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSystemOther { get; private set; }

    /// <summary>
    /// Indicates that proxy settings feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationSystemProxy { get; private set; }

    /// <summary>
    /// Indicates that tactical map settings feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMap { get; private set; }

    /// <summary>
    /// Indicates that ArcGIS account settings feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapArcGisAccount { get; private set; }

    /// <summary>
    /// Indicates that geo portal settings feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapGeoPortal { get; private set; }

    /// <summary>
    /// Indicates that basemap feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapBasemap { get; private set; }

    /// <summary>
    /// Indicates that ArcGIS layers feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapFoldersArcGisLayers { get; private set; }

    /// <summary>
    /// Indicates that hydrant layer feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapHydrantLayer { get; private set; }

    /// <summary>
    /// Indicates that hydrant layer with all options feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapHydrantLayerWithAllOptions { get; private set; }

    /// <summary>
    /// Indicates that hydrant layer with restricted options is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapHydrantLayerWithRestrictedOptions { get; private set; }

    /// <summary>
    /// Indicates that layer groups feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapLayerGroups { get; private set; }

    /// <summary>
    /// Indicates that layers feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapLayers { get; private set; }

    /// <summary>
    /// Indicates that Other layers feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapOtherLayers { get; private set; }

    /// <summary>
    /// Indicates that Telematics feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapTelematics { get; private set; }

    /// <summary>
    /// Indicates that templates feature is enabled in the tactical map settings.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationTacticalMapTemplates { get; private set; }

    /// <summary>
    /// Indicates that attachments feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Attachments { get; private set; }

    /// <summary>
    /// Indicates that Bundle map level feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool BundleMapLevel { get; private set; }

    /// <summary>
    /// Indicates that crm feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Crm { get; private set; }

    /// <summary>
    /// Indicates that timeline feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool CrmTimeline { get; private set; }

    /// <summary>
    /// Indicates that choose language feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ChooseLanguage { get; private set; }

    /// <summary>
    /// Indicates that cockpit feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Cockpit { get; private set; }

    /// <summary>
    /// Indicates that station cockpit feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    public bool StationCockpit { get; set; }

    /// <summary>
    /// Indicates that comsrv support feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool CommsvrSupport { get; private set; }

    /// <summary>
    /// Indicates that data lake connector support feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool DataLakeConnector { get; private set; }

    /// <summary>
    /// Indicates that departments feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Departments { get; private set; }

    /// <summary>
    /// Indicates that Els feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Els { get; private set; }

    /// <summary>
    /// Indicates that email feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Email { get; private set; }

    /// <summary>
    /// Indicates that exif level feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ExifLevel { get; private set; }

    /// <summary>
    /// Indicates that address search feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool GeoReference { get; private set; }

    /// <summary>
    /// Indicates that H264 feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool H264 { get; private set; }

    /// <summary>
    /// Indicates that heat map feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool HeatMap { get; private set; }

    /// <summary>
    /// Indicates that import/export feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ImportExport { get; private set; }

    /// <summary>
    /// Indicates that lardis support feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool LardisSupport { get; private set; }

    /// <summary>
    /// Indicates that message extended view feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool MessageExtendedView { get; private set; }

    /// <summary>
    /// Indicates that message full mode feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool MessagesFullMode { get; private set; }

    /// <summary>
    /// Indicates that message liberation from review in this page is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool MessagesHide { get; private set; }

    /// <summary>
    /// Indicates that missions view types feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool MissionsViewTypes { get; private set; }

    /// <summary>
    /// Indicates that mobil app support is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool MobileAppSupport { get; private set; }

    /// <summary>
    /// Indicates that multirole feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool MultiRole { get; private set; }

    /// <summary>
    /// Indicates that able to modify objects in the administration dialog is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementAdministrationCanModify { get; private set; }

    /// <summary>
    /// Indicates that able to change automatic file save is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementAdministrationCanChangeAutomaticFileSave { get; private set; }

    /// <summary>
    /// Indicates that able to change other settings is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementAdministrationCanChangeOtherSettings { get; private set; }

    /// <summary>
    /// Indicates that whether selecting objects in ObjectManagement is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementCard { get; private set; }

    /// <summary>
    /// Indicates whether this device supports Contacts registration.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementContacts { get; private set; }

    /// <summary>
    /// Indicates whether this device supports Documents registration.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementDocuments { get; private set; }

    /// <summary>
    /// Indicates that Fire Department is enabled in the Administration.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementFireDepartment { get; private set; }

    /// <summary>
    /// Indicates that Hazard is enabled in the Administration.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementHazard { get; private set; }

    /// <summary>
    /// Indicates that History is enabled in the Administration.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementHistory { get; private set; }

    /// <summary>
    /// Indicates that can be entered to Object Manager mode is enabled for this license.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementObjectManagerMode { get; private set; }

    /// <summary>
    /// Indicates that Preventive Fire Protection is enabled in the Administration.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementPreventiveFp { get; private set; }

    /// <summary>
    /// Indicates that Object Management rescue feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementRescue { get; private set; }

    /// <summary>
    /// Indicates that Object Management tasks feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ObjectManagementTasks { get; private set; }

    /// <summary>
    /// Indicates that online support is enabled for this device.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool OnlineSupport { get; private set; }

    /// <summary>
    /// Indicates that organogram feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Organogram { get; private set; }

    /// <summary>
    /// Indicates that multilevel organogram feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool OrganogramMultiLevel { get; private set; }

    /// <summary>
    /// Indicates that organogram template feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool OrganogramTemplate { get; private set; }

    /// <summary>
    /// Indicates that organogram tree view feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool OrganogramTreeView { get; private set; }

    /// <summary>
    /// Indicates that OSM map feature is enabled.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool OsmMap { get; private set; }

    /// <summary> Indicates that receiver group is supported for this device. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ReceiverGroups { get; private set; }

    /// <summary> Indicates that reminder preplan feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ReminderPreplan { get; private set; }

    /// <summary> Indicates that resources feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool Resources { get; private set; }

    /// <summary> Indicates whether this device supports Resources all-sectors-button. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ResourcesAllSectorsButton { get; private set; }

    /// <summary> Indicates that whether the Resources is reported in expanded mode. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ResourcesExtendedView { get; private set; }

    /// <summary> Indicates that resources groups feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ResourcesGroups { get; private set; }

    /// <summary> Indicates that resources messages feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ResourcesMessages { get; private set; }

    /// <summary> Indicates that multi organization feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ResourcesMultiOrganization { get; private set; }

    /// <summary> Indicates that resources predefined group feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ResourcesPredefinedGroups { get; private set; }

    /// <summary> Indicates whether this device supports the predefined Resources. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ResourcesPredefined { get; private set; }

    /// <summary> Indicates whether it is possible to set ArcGIS account for this device. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool SetArcGisAccount { get; private set; }

    /// <summary> Indicates that severe weather mode feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool SevereWeatherModeEnabled { get; private set; }

    /// <summary> Indicates that critical incident situation feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool CriticalIncidentSituation { get; private set; }

    /// <summary>
    /// Indicates that the Radio Group is displayed in the Organogram for this device.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool ShowRadioGroupsInOrganogram { get; private set; }

    /// <summary>
    /// Gets a value indicating whether single role feature is enabled.
    /// </summary>
    /// <value> Enabled state.</value>
    public bool SingleRole => !this.MultiRole;

    /// <summary>
    /// Indicates whether the station hospitals feature is enabled.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool StationHospitals { get; private set; }

    /// <summary>
    /// Indicates that symbol toolbox feature is enabled.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool SymbolToolbox { get; private set; }

    /// <summary>
    /// Indicates whether this device supports the Tactical map.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMap { get; private set; }

    /// <summary>
    /// Indicates whether this device supports capacity analysis.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapAnalysisServices { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS full portal implementation.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisFullPortalImplementation { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS offline maps generation.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisGenerateOfflineMaps { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS offline maps.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisOfflineMaps { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS online basemaps.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisOnlineBasemaps { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS own services.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisOwnServices { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS portal for support.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisPortalForSupport { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS runtime basic support.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisRuntimeBasicSupport { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS runtime standard support.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisRuntimeStandardSupport { get; private set; }

    /// <summary>
    /// Indicates whether this device supports ArcGIS Standard portal implementation.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapArcGisStandardPortalImplementation { get; private set; }

    /// <summary>
    /// Indicates whether this device supports the Dispersion Loop.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapDispersionLoop { get; private set; }

    /// <summary>
    /// Indicates whether this device supports the feature layers.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapFeatureLayers { get; private set; }

    /// <summary>
    /// Indicates whether this device supports the Geo Reference.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapGeoReference { get; private set; }

    /// <summary>
    /// Indicates whether this device supports geosearch in the tactical map.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapGeoSearch { get; private set; }

    /// <summary>
    /// Indicates whether this device supports adding the Images.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapImages { get; private set; }

    /// <summary>
    /// Indicates that this device supports layers.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapLayers { get; private set; }

    /// <summary>
    /// Indicates whether this device supports the Mini Map.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapMiniMap { get; private set; }

    /// <summary>
    /// Indicates whether this device supports multiple map per mission.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapMultipleMapPerMission { get; private set; }

    /// <summary>
    /// Indicates whether the OpenFire MapLayer is supported for this device.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapOpenFireMapLayer { get; private set; }

    /// <summary>
    /// Indicates whether this device supports opening tactical maps offline.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapOpenOffline { get; private set; }

    /// <summary>
    /// Indicates whether this device supports tactical maps preview.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapPreview { get; private set; }

    /// <summary>
    /// Indicates whether this device supports saving tactical maps offline.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapSaveOffline { get; private set; }

    /// <summary>
    /// Indicates whether this device supports sea map layers.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapSeaMapLayers { get; private set; }

    /// <summary>
    /// Indicates whether this device supports shapefile upload.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapShapeFiles { get; private set; }

    /// <summary>
    /// Indicates whether the tactical map switch button is supported for this device.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapSwitchButton { get; private set; }

    /// <summary> Indicates whether this device supports symbol toolbox. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapSymbolToolbox { get; private set; }

    /// <summary> Indicates whether this device supports weather information. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapWeatherInformation { get; private set; }

    /// <summary> Indicates whether this device supports WMS layers. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapWmsLayers { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the Dji layer is supported for this device.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapDjiLayer { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the Daltarix layer is supported for this device.
    /// </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TacticalMapDaltarixLayer { get; private set; }

    /// <summary> Indicates whether the training simulation feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool TrainingSimulationEnabled { get; private set; }

    /// <summary> Indicates that victims feature is enabled. </summary>
    /// <value> Enabled state.</value>
    [JsonProperty]
    public bool Victims { get; private set; }

    /// <summary> Indicates that the symbol builder is enabled. </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool SymbolBuilder { get; private set; }

    /// <summary> Indicates that logistic is enabled. </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Logistic { get; private set; }

    /// <summary> Indicates that checklists are enabled. </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool Checklists { get; private set; }

    /// <summary>
    /// Indicates that checklists can be assigned to another department, if the option of synchronization between departments is also enabled.
    /// If this setting is not enabled, checklists can only be assigned to the current department.
    /// If checklists can be assigned to another department, the department can be selected from all departments that are paired,
    /// even if the synchronization of the selected attribute in the pairing is disabled in the paired department.
    /// </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ChecklistsAssignToDepartment { get; private set; }

    /// <summary> Indicates that checklists can be assigned to roles. </summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool ChecklistsAssignToRoles { get; private set; }

    /// <summary> Indicates that administration of OpenId is enabled.</summary>
    /// <value>Enabled state.</value>
    [JsonProperty]
    public bool AdministrationOpenId { get; private set; }

    /// <summary> Returns all RoleFunctionEnum features based on the license (if the feature is disabled from License). </summary>
    /// <value>Role list.</value>
    [JsonProperty]
    public IEnumerable<RoleFunctionEnum> RoleFunctionEnumsToExclude { get; private set; }

    /// <summary>
    /// Determines whether specified feature is enabled.
    /// </summary>
    /// <param name="propertyName">Name of the feature.</param>
    /// <returns>Enabled state.</returns>
    /// <example>
    /// Method usage: LicenseFeatures.GetValue("AdministrationSectorDepartmentColumn")
    /// </example>
    public bool GetValue(string propertyName)
    {
      // The lookup is by exact, case-sensitive public property name on LicenseFeatures, because
      // GetProperty with no binding flags uses public instance and static members. An unknown name
      // gives null rather than an exception.
      var featureInfo = typeof(LicenseFeatures).GetProperty(propertyName);
      if (featureInfo == null)
      {
        return false;
      }

      // Properties that are not bool, such as RoleFunctionEnumsToExclude, are reported as disabled
      // instead of failing on the cast below.
      if (featureInfo.PropertyType != typeof(bool))
      {
        return false;
      }

      // A bool property boxes to a non-null object, so this null branch is only a guard. The cast
      // below relies on PropertyType having been checked as bool.
      var tempValue = featureInfo.GetValue(this);
      if (tempValue == null)
      {
        return false;
      }

      return (bool)tempValue;
    }

    /// <summary>
    /// This applies the v2 overrides on top of the v1 result. It must run after BuildFeaturesV1_3,
    /// because it reassigns Crm, CrmTimeline, Cockpit, Departments, HeatMap,
    /// SevereWeatherModeEnabled, AdministrationOpenId and TrainingSimulationEnabled. It also
    /// assigns StationCockpit, which v1 leaves false.
    /// </summary>
    private void BuildFeaturesV2(License license, SynchronizationRoleEnum? synchronizationRole)
    {
      // A licence with no scenario or map level is treated as None, so none of the tier checks
      // match.
      var scenarioLevel = license.ScenarioLevel ?? ScenarioLevelEnum.None;
      var mapLevel = license.GeomapsLevel ?? GeomapsLevelEnum.None;
      // Extended department support needs both the CommSvcAgent add-on and the Main sync role. A
      // null synchronizationRole never matches, so it counts as not Main.
      var crmV2 = license.CommSvcAgent && synchronizationRole == SynchronizationRoleEnum.Master;

      // This is the same rule as in v1. It is repeated so that v2 keeps its Crm assignment next to
      // the other v2 rules.
      this.Crm = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum) || (scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum) && license.TrainingSimulation);
      // In v2, the timeline depends on its own CrmTimeline licence flag rather than
      // TelematicsAgent. Platinum always grants it.
      this.CrmTimeline = scenarioLevel == ScenarioLevelEnum.Platinum || license.CrmTimeline;
      // In v2, Cockpit depends on the Cockpit licence flag instead of Eldis3.
      this.Cockpit = scenarioLevel == ScenarioLevelEnum.Platinum || license.Cockpit;
      // StationCockpit is not [JsonProperty] and has a public setter, so it is also omitted from
      // serialization only if the serializer's default rules exclude it. It is set only for v2
      // licences.
      this.StationCockpit = scenarioLevel == ScenarioLevelEnum.Platinum || license.StationCockpit;
      // Unlike v1, a licence may grant Departments directly through its Departments flag, whatever
      // the tier. Otherwise the tier rule is the same as in v1: the
      // Bundle/Advanced/Enterprise/Platinum set when crmV2 holds, and Enterprise/Platinum
      // otherwise.
      this.Departments = (crmV2 ? scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Advanced_Enterprise_Platinum) : scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum)) || license.Departments;
      // In v2, the MultiMission add-on grants the heat map instead of SevereWeatherMode.
      this.HeatMap = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum) || license.MultiMission;
      // Severe weather mode is tied to MultiMission in v2. This replaces v1's SevereWeatherMode
      // flag.
      this.SevereWeatherModeEnabled = license.MultiMission;
      // In v2, OpenId administration comes only from the OAuth flag. A Platinum tier no longer
      // grants it by itself.
      this.AdministrationOpenId = license.OAuth;
      // Both a trainer level of at least Basic and a positive TrainerCul count are needed. For
      // example, Basic with TrainerCul 0 stays disabled. This replaces v1's TrainingSimulation
      // flag.
      this.TrainingSimulationEnabled = license.TrainerLevel >= TrainerLevelEnum.Basic && license.TrainerCul > 0;
    }

    /// <summary>
    /// This builds the base switch set from the scenario tier, the map tier, the object management
    /// tier and the add-on flags. It runs for every licence version.
    /// </summary>
    private void BuildFeaturesV1_3(License license, SynchronizationRoleEnum? synchronizationRole)
    {
      var scenarioLevel = license.ScenarioLevel ?? ScenarioLevelEnum.None;
      var mapLevel = license.GeomapsLevel ?? GeomapsLevelEnum.None;
      // A null GeomapCul counts as 0, meaning no geomap, which disables TacticalMap and
      // AdministrationTacticalMap whatever the map tier.
      var hasGeoMap = (license.GeomapCul ?? 0) > 0;
      // This has the same meaning as crmV2 in BuildFeaturesV2. It widens the Departments tier set
      // only for the Main sync role with CommSvcAgent.
      var crm = license.CommSvcAgent && synchronizationRole == SynchronizationRoleEnum.Master;

      this.AdministrationActiveUsers = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationAbbreviation = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.AdministrationCommunicationDevices = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationDistricts = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationMessageSubType = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.AdministrationMissionPriority = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationOrganogram = scenarioLevel.Check(ScenarioLevelSetEnum.Free_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationRadioChannel = scenarioLevel.Check(ScenarioLevelSetEnum.Free_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationReportsLogo = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationSectorDepartmentColumn = scenarioLevel == ScenarioLevelEnum.Platinum;
      this.AdministrationSpecialEquipment = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationSystemBranemex = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationSystemConnectionLimit = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationSystemGoogleAccount = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationOpenId = scenarioLevel == ScenarioLevelEnum.Platinum;
      this.AdministrationSystemMonitor = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationSystemOther = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationSystemProxy = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      // Tactical map administration needs three things together: a map tier from Bundle upward, a
      // scenario tier from Basic upward, and at least one geomap.
      this.AdministrationTacticalMap = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum) && scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum) && hasGeoMap;
      this.AdministrationTacticalMapArcGisAccount = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.AdministrationTacticalMapGeoPortal = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      // These are enabled for every licence, including tier None.
      this.AdministrationTacticalMapBasemap = true;
      this.AdministrationTacticalMapFoldersArcGisLayers = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.AdministrationTacticalMapHydrantLayer = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      // The two hydrant option switches are exclusive within the Bundle/Startup/Advanced map
      // tiers, and CommSvcAgent decides which one applies. Enterprise and Platinum always get all
      // options and never the restricted ones.
      this.AdministrationTacticalMapHydrantLayerWithAllOptions = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum) || (mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced) && license.CommSvcAgent);
      this.AdministrationTacticalMapHydrantLayerWithRestrictedOptions = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced) && !license.CommSvcAgent;
      this.AdministrationTacticalMapLayerGroups = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.AdministrationTacticalMapLayers = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.AdministrationTacticalMapOtherLayers = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.AdministrationTacticalMapTelematics = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.AdministrationTacticalMapTemplates = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.Attachments = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.BundleMapLevel = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup);
      // Crm comes either from an Enterprise or Platinum tier, or from any paid tier from Basic
      // upward when combined with TrainingSimulation.
      this.Crm = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum) || (scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum) && license.TrainingSimulation);
      this.CrmTimeline = scenarioLevel == ScenarioLevelEnum.Platinum || license.TelematicsAgent;
      this.ChooseLanguage = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.Cockpit = scenarioLevel == ScenarioLevelEnum.Platinum || license.Eldis3;
      this.CommsvrSupport = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.DataLakeConnector = true;
      // With crm, Bundle and Advanced also qualify, but Startup still does not, because it is
      // absent from both sets.
      this.Departments = crm ? scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Advanced_Enterprise_Platinum) : scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.Email = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.Els = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.ExifLevel = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.GeoReference = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.H264 = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.HeatMap = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum) || license.SevereWeatherMode;
      this.ImportExport = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.LardisSupport = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.MessageExtendedView = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.MessagesFullMode = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      // This follows IsAllLevels alone and ignores the scenario tier.
      this.MessagesHide = license.IsAllLevels;
      this.MissionsViewTypes = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.MobileAppSupport = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.MultiRole = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      // ObjectManagementLevel is used without a None fallback, unlike the scenario and map levels,
      // so its Check must cope with whatever value the licence carries.
      this.ObjectManagementAdministrationCanModify = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Advanced_Enterprise_Platinum);
      this.ObjectManagementAdministrationCanChangeAutomaticFileSave = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Enterprise_Platinum);
      this.ObjectManagementAdministrationCanChangeOtherSettings = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Enterprise_Platinum);
      this.ObjectManagementCard = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Enterprise_Platinum);
      this.ObjectManagementContacts = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Basic_Advanced_Enterprise_Platinum);
      this.ObjectManagementDocuments = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Advanced_Enterprise_Platinum);
      this.ObjectManagementFireDepartment = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Advanced_Enterprise_Platinum);
      this.ObjectManagementHazard = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Advanced_Enterprise_Platinum);
      this.ObjectManagementHistory = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Enterprise_Platinum);
      this.ObjectManagementObjectManagerMode = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Enterprise_Platinum);
      this.ObjectManagementPreventiveFp = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Advanced_Enterprise_Platinum);
      // Rescue has two routes: an object management tier from Advanced upward, or a scenario tier
      // from Advanced upward.
      this.ObjectManagementRescue = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Advanced_Enterprise_Platinum) || scenarioLevel.Check(ScenarioLevelSetEnum.Advanced_Enterprise_Platinum);
      this.ObjectManagementTasks = license.ObjectManagementLevel.Check(ObjectManagementLevelSetEnum.Enterprise_Platinum);
      // Online support needs the HelpdeskTools add-on and a paid scenario tier. Either one alone
      // is not enough.
      this.OnlineSupport = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum) && license.HelpdeskTools;
      this.Organogram = scenarioLevel.Check(ScenarioLevelSetEnum.Free_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.OrganogramMultiLevel = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.OrganogramTemplate = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.OrganogramTreeView = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.OsmMap = true;
      this.ReceiverGroups = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.ReminderPreplan = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.Resources = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.ResourcesAllSectorsButton = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.ResourcesExtendedView = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.ResourcesGroups = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.ResourcesMessages = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.ResourcesMultiOrganization = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      this.ResourcesPredefinedGroups = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.ResourcesPredefined = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.SetArcGisAccount = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum) && scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum);
      this.SevereWeatherModeEnabled = license.SevereWeatherMode;
      this.CriticalIncidentSituation = license.CriticalIncidentSituation;
      this.ShowRadioGroupsInOrganogram = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      // This checks a map tier set that excludes Enterprise and Platinum, so the highest map tiers
      // have this switch off.
      this.StationHospitals = mapLevel.Check(GeomapsLevelSetEnum.Basic_Bundle_Startup_Advanced);
      this.SymbolToolbox = scenarioLevel.Check(ScenarioLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      // The scenario tier needs Basic or higher, and a geomap count must also be present. The map
      // tier is not checked here.
      this.TacticalMap = scenarioLevel.Check(ScenarioLevelSetEnum.Basic_Bundle_Startup_Advanced_Enterprise_Platinum) && hasGeoMap;
      this.TacticalMapAnalysisServices = mapLevel == GeomapsLevelEnum.Platinum;
      this.TacticalMapDispersionLoop = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapGeoReference = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapGeoSearch = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapImages = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapLayers = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.TacticalMapMiniMap = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      // This uses GeomapsLevelSetEnum.Advanced_Bundle_Enterprise_Platinum, which leaves out
      // Startup, unlike the neighbouring Bundle_Startup_Advanced_Enterprise_Platinum checks.
      this.TacticalMapMultipleMapPerMission = mapLevel.Check(GeomapsLevelSetEnum.Advanced_Bundle_Enterprise_Platinum);
      this.TacticalMapOpenFireMapLayer = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapOpenOffline = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapPreview = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapSaveOffline = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.TacticalMapSeaMapLayers = mapLevel == GeomapsLevelEnum.Platinum;
      this.TacticalMapShapeFiles = mapLevel.Check(GeomapsLevelSetEnum.Enterprise_Platinum);
      this.TacticalMapSwitchButton = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapSymbolToolbox = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapWeatherInformation = mapLevel.Check(GeomapsLevelSetEnum.Bundle_Startup_Advanced_Enterprise_Platinum);
      this.TacticalMapDjiLayer = license.Dji;
      this.TacticalMapDaltarixLayer = license.Daltarix;
      this.TrainingSimulationEnabled = license.TrainingSimulation;
      this.Victims = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum);
      // This must stay after the MobileAppSupport and MessagesFullMode assignments, because
      // GetRoleFunctionEnumsToExclude reads them. Moving it earlier would exclude both role
      // functions for every licence. v2 does not recompute it, because neither input changes
      // there.
      this.RoleFunctionEnumsToExclude = this.GetRoleFunctionEnumsToExclude();
      this.SymbolBuilder = true;
      this.Logistic = license.Logistic;
      // ChecklistsUnlimited grants all three checklist switches regardless of tier.
      this.Checklists = scenarioLevel.Check(ScenarioLevelSetEnum.Advanced_Enterprise_Platinum) || license.ChecklistsUnlimited;
      // Assigning to another department needs both an Advanced-or-higher tier and CommSvcAgent,
      // unless ChecklistsUnlimited is set.
      this.ChecklistsAssignToDepartment = (scenarioLevel.Check(ScenarioLevelSetEnum.Advanced_Enterprise_Platinum) && license.CommSvcAgent) || license.ChecklistsUnlimited;
      this.ChecklistsAssignToRoles = scenarioLevel.Check(ScenarioLevelSetEnum.Enterprise_Platinum) || license.ChecklistsUnlimited;
    }

    /// <summary>
    /// This lists the role functions that are unavailable because the feature they depend on is
    /// disabled. The result is empty when both MobileAppSupport and MessagesFullMode are enabled,
    /// and the list is built fresh on each call.
    /// </summary>
    private IEnumerable<RoleFunctionEnum> GetRoleFunctionEnumsToExclude()
    {
      var roles = new List<RoleFunctionEnum>();

      if (!this.MobileAppSupport)
      {
        roles.Add(RoleFunctionEnum.MobileAppSupport);
      }

      if (!this.MessagesFullMode)
      {
        // Receiving messages in the action capsule depends on MessagesFullMode, so it is excluded
        // whenever full mode is off.
        roles.Add(RoleFunctionEnum.ReceiveMessagesInActionCapsule);
      }

      return roles;
    }
  }
}
