/*
 * Entity Framework Core context for the core data model, bound at construction to one site, one
 * user and optionally one role. Every save, sync or async, first runs a pass over added and
 * modified entries. That pass stamps the site id, unmarks properties that must not change,
 * maintains the insert, update and modified timestamps, and validates each entity with data
 * annotations. When a site is set, it also hands the entries to a history provider. The same site
 * id drives the query filters built by AddSiteIdFilter and scopes message numbering, which comes
 * from a stored procedure or, on PostgreSQL, from an in-code routine that locks per site, mission
 * and kind and saves through the same pipeline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Common.Enums;
using Common.Exceptions;
using Common.Logging;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using DomainModel.Entitites.Crm;
using DomainModel.Entitites.Maps;
using DomainModel.Entitites.Messages;
using DomainModel.Interceptors;
using DomainModel.Interfaces;
using DomainModel.Security;
using Entitites;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Query;
using MessageNumberKindEnum = Common.Enums.EntityEnums.MessageNumberKindEnum;

// Database operation (query or command) cannot be performed while the context is disposed!
// - Solution: Use context scope service (IDataEntitiesContextScopeService) -> To use the same context instance over all Repositories
#pragma warning disable CS8618

namespace DomainModel
{
    /// <summary>
    /// One instance keeps a fixed site, user and role for its whole lifetime: they are read once in
    /// the constructor and used by the save pipeline, the history interceptor and the message
    /// numbering, so work for a different site needs a new instance.
    /// </summary>
    public class DataEntitiesContext : BaseDbContext, ICoreEntitiesContext
    {
        /// <summary>
        /// Receives the collected entries on each save when LogHistory is true; the site-less
        /// constructor leaves it null, and it is then never called because LogHistory is false.
        /// </summary>
        ILogHistoryProvider logHistoryProvider;
        /// <summary>
        /// Passed to the history interceptor and to the history provider; stays Guid.Empty with the
        /// site-less constructor.
        /// </summary>
        Guid userId;
        /// <summary>
        /// Taken only when the site context also implements ISecurityContext; otherwise null, and
        /// passed as such to the history provider.
        /// </summary>
        Guid? currentRoleId;

        /// <summary>
        /// Do not log history for this site Id. (Safety)
        /// </summary>
        protected Guid siteID;

        /// <summary>
        /// "Hack" so that ExternalId can be modified in external access mode.
        /// </summary>
        protected bool IsExternalAccess;

        /// <summary>
        /// True only when a site id was supplied; an empty site id turns off history saving and
        /// also skips the SiteId stamping in OnBeforeSaveChanges.
        /// </summary>
        public bool LogHistory => siteID != Guid.Empty;

        /// <summary>
        /// Adds a LogisticHistoryInterceptor on top of the base options, built from the userId and
        /// siteID values this instance holds when EF Core configures it; with the site-less
        /// constructor both are Guid.Empty.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);

            // Register the history interceptor for automatic tracking
            optionsBuilder.AddInterceptors(new LogisticHistoryInterceptor(userId, siteID));
        }

        #region db sets
        // Core

        public virtual DbSet<User> User { get; set; }
        public virtual DbSet<UserRefreshToken> UserRefreshToken { get; set; }

        public virtual DbSet<Role> Role { get; set; }

        public virtual DbSet<AlarmDetail> AlarmDetail { get; set; }

        public virtual DbSet<AlarmKeyword> AlarmKeyword { get; set; }

        public virtual DbSet<DocumentArchiveProcessingQueue> DocumentArchiveProcessingQueue { get; set; }

        public virtual DbSet<Mission> Mission { get; set; }
        public virtual DbSet<MissionHistory> MissionHistory { get; set; }
        public virtual DbSet<ElsMissionTakeOverHistory> ElsMissionTakeOverHistory { get; set; }

        // Organogram

        public virtual DbSet<OrganogramAbbreviation> OrganogramAbbreviation { get; set; }

        // Resources

        public virtual DbSet<Resource> Resources { get; set; }

        public virtual DbSet<ResourceDevice> ResourceDevices { get; set; }

        public virtual DbSet<ResourceDeviceHistory> ResourceDeviceHistory { get; set; }

        public virtual DbSet<ResourcePositionHistory> ResourcePositionHistory { get; set; }

        public virtual DbSet<ResourceFMSHistory> ResourceFMSHistory { get; set; }

        // Mission resources

        public virtual DbSet<MissionResource> MissionResources { get; set; }

        public virtual DbSet<RadioChannel> RadioChannel { get; set; }

        public virtual DbSet<OrganogramArea> OrganogramArea { get; set; }

        public virtual DbSet<DatabaseEventLog> DatabaseEventLog { get; set; }

        public virtual DbSet<Damage> Damage { get; set; }

        public virtual DbSet<DocumentArchiveShare> DocumentArchiveShare { get; set; }

        public virtual DbSet<StationCockpitShareToken> StationCockpitShareTokens { get; set; }

        /// <summary>
        /// Unless explicitly added to db context, entities will automatically be saved to database when added to the entities graph (i.e trough navigation properties).
        /// </summary>
        public virtual DbSet<Email> Email { get; set; }

        public virtual DbSet<Blacklist> Blacklist { get; set; }

        public virtual DbSet<MapMarker> MapMarker { get; set; }

        // Symbols

        public virtual DbSet<Symbol> Symbol { get; set; }

        public virtual DbSet<UserRole> UserRole { get; set; }

        public virtual DbSet<MapMarkerHistory> MapMarkerHistory { get; set; }

        public virtual DbSet<OrganogramAreaMarkerHistory> OrganogramAreaMarkerHistory { get; set; }

        public virtual DbSet<MissionResourceMarkerHistory> MissionResourceMarkerHistory { get; set; }

        public virtual DbSet<ResourceSpecialEquipment> ResourceSpecialEquipment { get; set; }

        public virtual DbSet<SpecialEquipment> SpecialEquipment { get; set; }

        public virtual DbSet<Picture> Picture { get; set; }

        public virtual DbSet<Victim> Victim { get; set; }

        public virtual DbSet<VictimTriageHistory> VictimTriageHistory { get; set; }

        public virtual DbSet<VictimTriageLocation> VictimTriageLocation { get; set; }

        public virtual DbSet<PredefinedMessage> PredefinedMessage { get; set; }

        public virtual DbSet<ColorEntity> ColorEntity { get; set; }

        public virtual DbSet<VictimInjuryPoint> VictimInjuryPoint { get; set; }

        public virtual DbSet<ResourceType> ResourceType { get; set; }

        public virtual DbSet<ApplicationState> ApplicationState { get; set; }

        public virtual DbSet<VictimMarkerHistory> VictimMarkerHistory { get; set; }

        public virtual DbSet<Logo> Logo { get; set; }

        public virtual DbSet<AbbreviationDescription> AbbreviationDescription { get; set; }

        public virtual DbSet<VictimDiagnoseHint> VictimDiagnoseHint { get; set; }

        public virtual DbSet<VictimObservationHint> VictimObservationHint { get; set; }

        public virtual DbSet<VictimFavouriteForRole> VictimFavouriteForRoles { get; set; }

        public virtual DbSet<PredefinedResourceImportTypeMapping> PredefinedResourceTypeMappingTemplate { get; set; }

        public virtual DbSet<MissionShareConfiguration> MissionShareConfigurations { get; set; }

        public virtual DbSet<EnforcementContact> EnforcementContact { get; set; }

        public virtual DbSet<EnforcementTask> EnforcementTask { get; set; }

        public virtual DbSet<PredefinedEnforcementContact> PredefinedEnforcementContact { get; set; }

        /// <summary>
        /// Named ServiceStatus although it maps BranemexAgentStatus; queries must use this property
        /// name.
        /// </summary>
        public virtual DbSet<BranemexAgentStatus> ServiceStatus { get; set; }

        public virtual DbSet<OrganogramTemplateMission> OrganogramTemplateMission { get; set; }

        public virtual DbSet<ResourceHistory> ResourceHistory { get; set; }

        public virtual DbSet<ApplicationEventLog> ApplicationEventLog { get; set; }

        public virtual DbSet<DamageMarkerHistory> DamageMarkerHistory { get; set; }

        public virtual DbSet<TrainingSimulatorTimer> TrainingSimulatorTimer { get; set; }

        public virtual DbSet<TelematicsDeviceStatus> TelematicsDeviceStatus { get; set; }

        /// <summary>
        /// Gets or sets the district that allow districts in missions to be shown
        /// </summary>
        public virtual DbSet<District> District { get; set; }

        /// <summary>
        /// Gets or sets the district distance that define the distance between the two districts
        /// </summary>
        public virtual DbSet<DistrictDistance> DistrictDistance { get; set; }

        public virtual DbSet<LardisConfiguration> LardisConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the department station objects.
        /// </summary>
        public virtual DbSet<DepartmentStation> DepartmentStations { get; set; }

        public virtual DbSet<MissionEnforcementInformation> MissionEnforcementInformation { get; set; }

        public virtual DbSet<SecurityToken> SecurityToken { get; set; }

        public virtual DbSet<MissionPriority> MissionPriority { get; set; }

        public virtual DbSet<Entitites.Maps.Map> Maps { get; set; }

        public virtual DbSet<MapHistoricalVersion> MapHistoricalVersions { get; set; }

        public virtual DbSet<MapLinkedMap> MapLinkedMaps { get; set; }

        public virtual DbSet<MapElement> MapElements { get; set; }

        public virtual DbSet<MapLayer> MapLayers { get; set; }

        public virtual DbSet<MapEvent> MapEvents { get; set; }

        public virtual DbSet<MapBufferedEvent> MapBufferedEvents { get; set; }

        public virtual DbSet<MapElementBufferedEvent> MapElementBufferedEvents { get; set; }

        public virtual DbSet<MapLayerBufferedEvent> MapLayerBufferedEvents { get; set; }

        public virtual DbSet<MapLinkedMapBufferedEvent> MapElementSourceBufferedEvents { get; set; }

        public virtual DbSet<MapStreamLayerFeature> MapLiveLayer { get; set; }

        public virtual DbSet<DaltarixLayerSettings> DaltarixLayerSettings { get; set; }

        public virtual DbSet<MissionResourceExternalData> MissionResourceExternalData { get; set; }

        public virtual DbSet<MissionResourceExternalDataHistory> MissionResourceExternalDataHistory { get; set; }

        public virtual DbSet<MissionResourceTargetPositionHistory> MissionResourceTargetPositionHistory { get; set; }

        public virtual DbSet<MissionResourceStatusHistory> MissionResourceStatusHistory { get; set; }

        // Messaging

        public virtual DbSet<Message> Messages { get; set; }

        public virtual DbSet<MessageAttachment> MessageAttachments { get; set; }

        public virtual DbSet<MessageFavouriteForRole> MessageFavouriteForRoles { get; set; }

        public virtual DbSet<MessageForTrainingSimulator> MessagesForTrainingSimulator { get; set; }

        public virtual DbSet<MessageForTrainingSimulatorConnection> MessageForTrainingSimulatorConnections { get; set; }

        public virtual DbSet<MessageHistory> MessageHistory { get; set; }

        public virtual DbSet<MessageMarkerHistory> MessageMarkerHistory { get; set; }

        public virtual DbSet<MessageNumber> MessageNumbers { get; set; }

        public virtual DbSet<MessageReceiver> MessageReceivers { get; set; }

        public virtual DbSet<MessageReceiverGroup> MessageReceiverGroups { get; set; }

        public virtual DbSet<MessageReceiverGroupMember> MessageReceiverGroupMembers { get; set; }

        public virtual DbSet<MessageSender> MessageSenders { get; set; }

        public virtual DbSet<MessageSubType> MessageSubTypes { get; set; }

        public virtual DbSet<MessageType> MessageTypes { get; set; }

        public virtual DbSet<MessageTypeReceiver> MessageTypeReceivers { get; set; }

        // CRM

        public virtual DbSet<CrmTask> CrmTasks { get; set; }

        // Shift 

        public virtual DbSet<CrmShiftSchedule> CrmShiftSchedules { get; set; }

        public virtual DbSet<CrmShiftDefinition> CrmShiftDefinitions { get; set; }

        public virtual DbSet<CrmShiftScheduleEntry> CrmShiftScheduleEntries { get; set; }

        public virtual DbSet<CrmShiftScheduleRole> CrmShiftScheduleRoles { get; set; }

        public virtual DbSet<ShiftPersonelHandling> ShiftPersonelHandlings { get; set; }

        // Resource group templates

        public virtual DbSet<ResourceGroupTemplate> ResourceGroupTemplates { get; set; }

        public virtual DbSet<ResourceGroupTemplateMember> ResourceGroupTemplateMembers { get; set; }

        public virtual DbSet<ResourceGroupTemplateDevice> ResourceGroupTemplateDevices { get; set; }

        // Communication device

        public virtual DbSet<CommunicationDevice> CommunicationDevices { get; set; }

        public virtual DbSet<VictimParameters> VictimParameters { get; set; }

        // Settings

        public virtual DbSet<UserSetting> UserSettings { get; set; }

        public virtual DbSet<SiteSetting> SiteSettings { get; set; }

        public virtual DbSet<DepartmentSetting> DepartmentSettings { get; set; }

        // Planned message

        public virtual DbSet<PlannedMessage> PlannedMessages { get; set; }

        public virtual DbSet<PlannedMessageAttachment> PlannedMessageAttachments { get; set; }

        public virtual DbSet<PlannedMessageReceiver> PlannedMessageReceivers { get; set; }

        public virtual DbSet<PlannedMessageSender> PlannedMessageSenders { get; set; }

        public virtual DbSet<MapPredefinedLayer> MapPredefinedLayers { get; set; }

        public virtual DbSet<MapPredefinedLayerGroup> MapPredefinedLayerGroups { get; set; }

        public virtual DbSet<MapPredefinedLayerGroupLayer> MapPredefinedLayerGroupLayers { get; set; }

        public virtual DbSet<UserDepartmentStation> UserDepartmentStations { get; set; }

        public virtual DbSet<ResourceTypeDepartmentStation> ResourceTypeDepartmentStations { get; set; }

        // Personnel

        public virtual DbSet<Personnel> Personnel { get; set; }

        public virtual DbSet<MissionResourcePersonnel> MissionResourcePersonnel { get; set; }

        public virtual DbSet<ResourceGroupNameHint> ResourceGroupNameHints { get; set; }

        public virtual DbSet<SynchronizationClient> SynchronizationClient { get; set; }

        public virtual DbSet<SynchronizationClientMission> SynchronizationClientMissions { get; set; }

        public virtual DbSet<SynchronizationClientEvent> SynchronizationClientEvents { get; set; }

        public virtual DbSet<SentDocumentArchiveSynchronizationEvent> SentDocumentArchiveSynchronizationEvent { get; set; }

        public virtual DbSet<ReceivedDocumentArchiveSynchronizationEvent> ReceivedDocumentArchiveSynchronizationEvent { get; set; }

        public virtual DbSet<SynchronizationClientAvailableDepartmentStation> SynchronizationClientAvailableDepartmentStations { get; set; }

        public virtual DbSet<SynchronizationMasterEvent> SynchronizationMasterEvents { get; set; }

        public virtual DbSet<EventDispatch> EventDispatches { get; set; }

        public virtual DbSet<MissionResourceHistory> MissionResourceHistory { get; set; }

        // synchronization

        public virtual DbSet<SynchronizationMasterClient> SynchronizationMasterClients { get; set; }

        public virtual DbSet<SynchronizationNodeLoad> SynchronizationNodeLoads { get; set; }

        public virtual DbSet<SynchronizationSystemAssignment> SynchronizationSystemAssignments { get; set; }

        public virtual DbSet<SynchronizationMasterClientMission> SynchronizationMasterClientMissions { get; set; }

        public virtual DbSet<SynchronizationMasterClientDepartmentStation> SynchronizationMasterClientDepartmentStations { get; set; }

        public virtual DbSet<SynchronizationMaster> SynchronizationMaster { get; set; }
        public virtual DbSet<LicenseActivation> LicenseActivation { get; set; }

        public virtual DbSet<SynchronizationConfiguration> SynchronizationConfiguration { get; set; }

        public virtual DbSet<OrganogramAreaHistory> OrganogramAreaHistories { get; set; }

        // AD synchronization

        public virtual DbSet<ActiveDirectoryGroup> ActiveDirectoryGroups { get; set; }

        public virtual DbSet<ActiveDirectoryGroupCache> ActiveDirectoryGroupCache { get; set; }

        public virtual DbSet<ActiveDirectoryUserCache> ActiveDirectoryUserCache { get; set; }

        public virtual DbSet<RoleActiveDirectoryGroup> RoleActiveDirectoryGroups { get; set; }

        public virtual DbSet<DepartmentStationActiveDirectoryGroup> DepartmentStationActiveDirectoryGroups { get; set; }

        public virtual DbSet<MissionDepartmentData> MissionDepartmentData { get; set; }

        public virtual DbSet<RoleDepartmentStation> RoleDepartmentStation { get; set; }

        // Mobile devices

        public virtual DbSet<MobileDevice> MobileDevices { get; set; }

        public virtual DbSet<MobileDeviceDepartment> MobileDeviceDepartments { get; set; }

        public virtual DbSet<MobileDeviceResource> MobileDeviceResources { get; set; }

        // Map

        public virtual DbSet<MapUserSetting> MapUserSettings { get; set; }

        public virtual DbSet<MapSetting> MapSettings { get; set; }

        // Checklist
        public virtual DbSet<CheckList> CheckLists { get; set; }

        //Landmark objects
        public virtual DbSet<LandmarkObjectType> LandmarkObjectTypes { get; set; }

        public virtual DbSet<LandmarkObjectDocument> LandmarkObjectDocuments { get; set; }

        public virtual DbSet<LandmarkObjectDocumentType> LandmarkObjectDocumentTypes { get; set; }

        public virtual DbSet<LandmarkObject> LandmarkObjects { get; set; }

        public virtual DbSet<LandmarkObjectContact> LandmarkObjectContacts { get; set; }

        public virtual DbSet<LandmarkObjectContactEntry> LandmarkObjectContactEntries { get; set; }

        public virtual DbSet<LandmarkObjectFireDepartment> LandmarkObjectFireDepartments { get; set; }

        public virtual DbSet<LandmarkObjectFireDepartmentOtherItem> LandmarkObjectFireDepartmentOtherItems { get; set; }

        public virtual DbSet<LandmarkObjectHazard> LandmarkObjectHazards { get; set; }

        public virtual DbSet<LandmarkObjectHazardInnerItem> LandmarkObjectHazardInnerItems { get; set; }

        public virtual DbSet<LandmarkObjectManagerTask> LandmarkObjectManagerTasks { get; set; }

        public virtual DbSet<MissionResourceSSRData> MissionResourceSSRData { get; set; }

        public virtual DbSet<MissionResourceAlarmDateHistory> MissionResourceAlarmDateHistory { get; set; }

        public virtual DbSet<MissionResourceSSRResult> MissionResourceSSRResult { get; set; }

        public virtual DbSet<LandmarkObjectPreventiveFP> LandmarkObjectPreventiveFPs { get; set; }

        public virtual DbSet<LandmarkObjectPreventiveFPDistributor> LandmarkObjectPreventiveFPDistributors { get; set; }

        public virtual DbSet<LandmarkObjectRescue> LandmarkObjectResuces { get; set; }  // sic!

        public virtual DbSet<LandmarkObjectRescueWard> LandmarkObjectResuceWards { get; set; }  // sic!

        public virtual DbSet<LandmarkObjectShare> LandmarkObjectShares { get; set; }

        public virtual DbSet<LandmarkObjectContactIncidentPerson> LandmarkObjectContactIncidentPersons { get; set; }

        public virtual DbSet<VictimHistory> VictimHistory { get; set; }

        public virtual DbSet<ResourceTelemetryData> ResourceTelemetryData { get; set; }

        public virtual DbSet<LandmarkObjectManagerTaskNoteHint> LandmarkObjectManagerTaskNoteHints { get; set; }

        public virtual DbSet<SimulationMessage> SimulationMessages { get; set; }

        public virtual DbSet<SimulationEvent> SimulationEvents { get; set; }

        public virtual DbSet<SimulationInformation> SimulationInformation { get; set; }

        public virtual DbSet<SimulationMessageReceiver> SimulationMessageReceivers { get; set; }

        public virtual DbSet<SimulationMessageSender> SimulationMessageSenders { get; set; }

        public virtual DbSet<SimulationMessageAttachment> SimulationMessageAttachments { get; set; }

        public virtual DbSet<SimulationTimer> SimulationTimer { get; set; }

        public virtual DbSet<SimulationWeather> SimulationWeather { get; set; }

        public virtual DbSet<AppSetting> AppSettings { get; set; }

        public virtual DbSet<AwareMapping> AwareMappings { get; set; }

        public virtual DbSet<VideoStreamUrl> VideoStreamUrl { get; set; }

        public virtual DbSet<LandmarkObjectHistory> LandmarkObjectHistory { get; set; }

        public virtual DbSet<MissionResourceStaticMapPosition> MissionResourceStaticMapPositions { get; set; }

        public virtual DbSet<MissionResourceStaticMapPositionHistory> MissionResourceStaticMapPositionHistory { get; set; }

        public virtual DbSet<VictimTelemetryData> VictimTelemetryData { get; set; }

        public virtual DbSet<MissionCheckListState> MissionCheckListState { get; set; }

        public virtual DbSet<MissionChecklistItem> MissionChecklistItem { get; set; }

        public virtual DbSet<MessageRelation> MessageRelations { get; set; }

        public virtual DbSet<InputForms> InputForms { get; set; }

        public virtual DbSet<MANVs> MANVs { get; set; }
        public virtual DbSet<TranslationOverwrites> TranslationOverwrites { get; set; }

        // BraneMexLiveAPI
        public virtual DbSet<BraneMexLiveApiUser> BraneMexLiveApiUsers { get; set; }

        public virtual DbSet<MissionResourceDevice> MissionResourceDevices { get; set; }

        /// <summary>
        /// Entity types from other namespaces are part of this model too, so they are queried and
        /// saved through this context like the rest.
        /// </summary>
        public virtual DbSet<MiviZo.Services.Mail.Exchange.Models.EwsTokenCacheEntity> EwsTokenCacheEntities { get; set; }

        public virtual DbSet<PredefinedMaterial> PredefinedMaterials { get; set; }

        /// <summary>
        /// Inventory stock items
        /// </summary>
        public virtual DbSet<Stock> StockItems { get; set; }

        /// <summary>
        /// Requested materials by pax (dragged from stock or custom name)
        /// </summary>
        public virtual DbSet<RequestedMaterials> RequestedMaterials { get; set; }

        /// <summary>
        /// Material requests (EE/Allgemein and Fahrzeug)
        /// </summary>
        public virtual DbSet<MaterialRequest> MaterialRequests { get; set; }

        /// <summary>
        /// Materials ordered in material requests
        /// </summary>
        public virtual DbSet<OrderedMaterial> OrderedMaterials { get; set; }
        public virtual DbSet<MaterialRequestHistory> MaterialRequestHistory { get; set; }

        public virtual DbSet<Supplier> Suppliers { get; set; }

        public virtual DbSet<ExternalOrder> ExternalOrders { get; set; }

        public virtual DbSet<ExternalOrderItem> ExternalOrderItems { get; set; }

        public virtual DbSet<ExternalOrderDocument> ExternalOrderDocuments { get; set; }

        public virtual DbSet<MaterialRequestDocument> MaterialRequestDocuments { get; set; }
        public virtual DbSet<ResourcesFmsColors> ResourcesFmsColors { get; set; }

        public virtual DbSet<Report> Report { get; set; }

        public virtual DbSet<MiviZo.SymbolBuilder.Entities.SymbolDefinition> SymbolDefinitions { get; set; }

        public virtual DbSet<ResourceView> ResourceView { get; set; }

        public virtual DbSet<UserSessionDataEntity> UserSessionDataEntities { get; set; }

        public virtual DbSet<UserRolesAndMissionsStatusEntity> UserRolesAndMissionsStatusEntities { get; set; }

        public virtual DbSet<MobileUserRolesAndMissionsStatusEntity> MobileUserRolesAndMissionsStatusEntities { get; set; }

        #endregion

        /// <summary>
        /// Builds the model in a fixed order: the configuration service applies all entity
        /// configurations for this context, then Seed adds seed data, then the base class runs its
        /// own model setup.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Apply all context configurations
            DbContextConfigurationServiceService.OnModelCreating_DataEntitiesContext(modelBuilder);
            modelBuilder.Seed();

            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Installs the site query filter on the entity types implementing IPartitionedBySiteEntity
        /// or IOptionallyPartitionedBySiteEntity. The lambdas reference the siteID field, which EF
        /// Core evaluates per context instance at query time instead of freezing the value of the
        /// instance that built the model, so each context sees only rows whose SiteId equals its
        /// own site.
        /// </summary>
        protected void AddSiteIdFilter(ModelBuilder modelBuilder)
        {
            var partitionedEntityTypes = GetEntityTypes<IPartitionedBySiteEntity>(modelBuilder);
            // Written against the interface; AddFilter rebinds it to each concrete entity type.
            Expression<Func<IPartitionedBySiteEntity, bool>> partitionedFilter = e => e.SiteId == siteID;

            var optionallyPartitionedEntityTypes = GetEntityTypes<IOptionallyPartitionedBySiteEntity>(modelBuilder);
            Expression<Func<IOptionallyPartitionedBySiteEntity, bool>> optionallyPartitionedFilter = e => e.SiteId == siteID;

            // Each list is handled on its own, and within a list only root types receive a filter.
            AddFilter(modelBuilder, partitionedEntityTypes, partitionedFilter);
            AddFilter(modelBuilder, optionallyPartitionedEntityTypes, optionallyPartitionedFilter);
        }

        /// <summary>
        /// This constructor must only be called from IoC container or from context scope service to pass those parameters.
        /// </summary>
        public DataEntitiesContext(IDbContextConfigurationService dbContextConfigurationService) : base(dbContextConfigurationService.ConnectionStringConfig.CoreEntitiesContext, dbContextConfigurationService, null, null)
        {
            // No site: LogHistory stays false, no SiteId is stamped on save, userId stays
            // Guid.Empty, logHistoryProvider stays null and the base receives a null logger.
            siteID = Guid.Empty;
        }

        /// <summary>
        /// This constructor must only be called from IoC container or from context scope service to pass those parameters.
        /// </summary>
        public DataEntitiesContext(ISiteContext siteContext, IExternalAccessManager externalAccessManager, IDbContextConfigurationService dbContextConfigurationService, ILogger logger, Guid userId, ILogHistoryProvider logHistoryProvider, DbConnection dbConnection = null) : base(dbContextConfigurationService.ConnectionStringConfig.CoreEntitiesContext, dbContextConfigurationService, logger, dbConnection)
        {
            this.logHistoryProvider = logHistoryProvider;
            this.userId = userId;
            // Read before the null check; the ?. makes a null siteContext yield null here, and the
            // check below then throws.
            currentRoleId = (siteContext as ISecurityContext)?.CurrentRoleId;

            if (siteContext == null)
            {
                throw new CoreException($"Error creating {nameof(DataEntitiesContext)} object. SiteContext cannot be null.");
            }

            // Guid.Empty is the value that switches history and SiteId stamping off, so this
            // constructor refuses it; only the site-less constructor produces that state.
            if (siteContext.SiteId == Guid.Empty)
            {
                throw new CoreException($"Error creating {nameof(DataEntitiesContext)} object. Site ID cannot be empty.");
            }

            // From here on siteID is non-empty, so LogHistory is true and every save calls
            // logHistoryProvider.
            siteID = siteContext.SiteId;

            // Without an external access manager IsExternalAccess keeps its default false.
            if (externalAccessManager != null)
            {
                IsExternalAccess = externalAccessManager.IsAccessExternal;
            }
        }

        /// <summary>
        /// All four save overloads run OnBeforeSaveChanges first; any exception it throws, such as
        /// a validation failure, stops the save before the base writes anything.
        /// </summary>
        public override int SaveChanges()
        {
            OnBeforeSaveChanges();
            return base.SaveChanges();
        }

        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            OnBeforeSaveChanges();
            return base.SaveChanges(acceptAllChangesOnSuccess);
        }

        /// <summary>
        /// The pre-save pass, history saving included, runs synchronously on the calling thread
        /// before the async base save starts.
        /// </summary>
        public override Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
        {
            OnBeforeSaveChanges();
            return base.SaveChangesAsync(cancellationToken);
        }

        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            OnBeforeSaveChanges();
            return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }

        /// <summary>
        /// Only entries that are Added or Modified at this moment take part; Deleted entries are
        /// neither stamped, validated nor passed to history. Entities are processed one by one and
        /// changed in place, so if validation throws for a later entity, the earlier ones keep
        /// their new stamps on the tracked objects.
        /// </summary>
        private void OnBeforeSaveChanges()
        {
            // Materialized so the loop works on a fixed snapshot and the history provider receives
            // exactly these entries, even after the loop has changed their property flags.
            var entities = ChangeTracker.Entries()
                .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified)
                .ToList();

            foreach (var e in entities)
            {
                var entity = e.Entity;

                // Automatically set all SiteId property values

                if (siteID != Guid.Empty)
                {
                    // IPartitionedBySiteEntity is tested first, so an entity implementing both
                    // interfaces is set through it; either way SiteId is overwritten with the
                    // context's site, replacing any value the caller assigned.
                    if (entity is IPartitionedBySiteEntity sitedEntity)
                    {
                        sitedEntity.SiteId = siteID;
                    }
                    else if (entity is IOptionallyPartitionedBySiteEntity optionallySitedEntity)
                    {
                        optionallySitedEntity.SiteId = siteID;
                    }
                }

                // Prevent unmodifiable properties to get modified
                // See remarks of IEntityWithUnmodifiableProperties interface.

                if (entity is IEntityWithUnmodifiableProperties entityWithUnmodifiableProperties && !entityWithUnmodifiableProperties.TemporarilyAllowModificationOfUnmodifiableProperties)
                {
                    // Each listed property is unmarked so its column is left out of the UPDATE; an
                    // entity can lift this for one save by setting
                    // TemporarilyAllowModificationOfUnmodifiableProperties.
                    foreach (var propertyName in entityWithUnmodifiableProperties.GetNamesOfUnmodifiableProperties())
                    {
                        e.Property(propertyName).IsModified = false;
                    }
                }

                // The state is read again below instead of taken from the snapshot, because
                // unmarking properties above changes the entry's tracking data and it may no
                // longer be Modified.
                if (entity is Entity baseEntity)
                {
                    //entity are update, preInsert -> for loggin
                    if (e.State != EntityState.Unchanged)
                    {
                        baseEntity.DateUpdatedInDatabase = DateTime.UtcNow;
                    }

                    // Always set modified to same value as created for new objects

                    if (e.State == EntityState.Added)
                    {
                        // DateModified is copied from DateCreated, so an entity created at 10:00
                        // and first saved at 10:05 gets DateModified 10:00, while
                        // DateInsertedInDatabase records 10:05 UTC.
                        baseEntity.DateInsertedInDatabase = DateTime.UtcNow;
                        baseEntity.DateModified = baseEntity.DateCreated;
                    }

                    // Only update the date modified property if it hasn't been set to a specific value and if the values are still the same (i.e no other changes have been made to the entity)

                    else if (e.State == EntityState.Modified)
                    {
                        // Example: original 08:00 and current 08:00 means nobody touched it, so it
                        // is stamped with now; original 08:00 and current 09:00 keeps 09:00 even
                        // without the flag. First throws if the entity type has no DateModified
                        // property in the model.
                        if (!baseEntity.DateModifiedHasBeenSet)
                        {
                            var forceModifiedProperty = e.Properties.First(a => a.Metadata.Name == nameof(baseEntity.DateModified));

                            if (DateTime.Compare((DateTime)forceModifiedProperty.CurrentValue, (DateTime)forceModifiedProperty.OriginalValue) == 0)
                            {
                                baseEntity.DateModified = DateTime.UtcNow;
                            }
                        }
                        // Runs for Modified entries only, after the timestamps, so existing
                        // external fields are not overwritten.
                        PreserveExternalValue(e, baseEntity);
                    }
                }

                // Validate prior to changes being saved in database. throw exception if invalid

                var context = new ValidationContext(entity);
                // Throws ValidationException on the first failing attribute of this entity;
                // validateAllProperties makes it check every property attribute, not only
                // Required, and the whole save is abandoned.
                Validator.ValidateObject(entity, context, validateAllProperties: true);
            }

            // Save history

            if (LogHistory)
            {
                // Called with the snapshot, the live context, the user, site and role before the
                // base save; the rows are written only afterwards, so a failing database write
                // happens after the provider has already run.
                logHistoryProvider.SaveHistory(entities, ChangeTracker.Context, userId, siteID, currentRoleId);
            }
        }

        /// <summary>
        /// Dont update DLDB. Or only those properties that are allowed.
        /// </summary>
        private void PreserveExternalValue(EntityEntry entry, Entity baseEntity)
        {
            // ExternalId is read only and should not be set by BraneMexLP
            if (baseEntity is IExternalIdEntity externalIdEntity && externalIdEntity is not IChangeableExternalIdEntity { AllowExternalIdChange: true })
            {
                // ExternalId is unmarked unless the entity implements IChangeableExternalIdEntity
                // with AllowExternalIdChange true; the pattern covers both an entity without that
                // interface and one with the flag false.
                entry.Property(nameof(IExternalIdEntity.ExternalId)).IsModified = false;
            }

            // A null ExternalTimestamp is not written, so the stored value survives, for example
            // stored 12:00 and current null keeps 12:00; a non-null value is saved normally.
            if (baseEntity is IExternalTimestampEntity && entry.Property(nameof(IExternalTimestampEntity.ExternalTimestamp)).CurrentValue == null)
            {
                entry.Property(nameof(IExternalTimestampEntity.ExternalTimestamp)).IsModified = false;
            }
        }

        /// <summary>
        /// An entity that is not Added is forced to Deleted first, which also starts tracking it if
        /// it was untracked; an Added entity goes straight to base.Remove, which detaches it so no
        /// row is inserted at all.
        /// </summary>
        public override EntityEntry<TEntity> Remove<TEntity>(TEntity entity)
        {
            // Unless it is new, the entry is marked Deleted before the base Remove call is made.
            var entityEntry = Entry(entity);
            if (entityEntry.State != EntityState.Added)
            {
                entityEntry.State = EntityState.Deleted;
            }

            return base.Remove(entity);
        }

        /// <summary>
        /// A type whose base type is also in the list is skipped, because EF Core accepts query
        /// filters only on root types and derived types inherit them. For a root type BaseType is
        /// null, Contains(null) is false, and the filter is added. Example: if B derives from A and
        /// both are partitioned, only A gets the filter.
        /// </summary>
        private void AddFilter<T>(ModelBuilder modelBuilder, List<IMutableEntityType> partitionedEntityTypes, Expression<Func<T, bool>> expression)
        {
            foreach (var partitionedEntityType in partitionedEntityTypes)
            {
                // Only add site filter to base types since the filter is inherited for all descending types.

                if (!partitionedEntityTypes.Contains(partitionedEntityType.BaseType!))
                {
                    // HasQueryFilter needs a lambda over the entity's own CLR type, so the
                    // interface-typed parameter of the template is swapped for a parameter of that
                    // type and a new lambda is built around the rewritten body.
                    var parameter = Expression.Parameter(partitionedEntityType.ClrType);
                    var body = ReplacingExpressionVisitor.Replace(expression.Parameters.Single(), parameter, expression.Body);
                    var lambdaExpression = Expression.Lambda(body, parameter);

                    modelBuilder.Entity(partitionedEntityType.ClrType).HasQueryFilter(lambdaExpression);
                }
            }
        }

        private static List<IMutableEntityType> GetEntityTypes<T>(ModelBuilder modelBuilder)
        {
            // Includes derived types whose CLR type is assignable to T; the list is empty when
            // nothing matches.
            return modelBuilder.Model.GetEntityTypes().Where(e => typeof(T).IsAssignableFrom(e.ClrType)).ToList();
        }

        #region Message number

        /// <summary>
        /// Gets the next message number
        /// </summary>
        /// <param name="missionId"></param>
        /// <param name="parentMessageId"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        public async Task<int> GetMessageNumber(Guid missionId, Guid messageId, Guid? parentMessageId, MessageNumberKindEnum kind)
        {
            // PostgreSQL takes the in-code path; every other provider calls the GetMessageNumber
            // stored procedure.
            if (databaseProvider == DatabaseProvider.PostgreSQL)
            {
                return await GetMessageNumberPostgreSQL(missionId, messageId, parentMessageId, kind);
            }

            // The procedure returns the number through this output parameter, which is read after
            // the call completes.
            var numberParameter = new SqlParameter { ParameterName = "@Number", SqlDbType = SqlDbType.Int, Direction = ParameterDirection.Output };

            // A null parentMessageId is sent as DBNull, and the context's siteID is passed so that
            // numbering is scoped to the current site.
            await Database.ExecuteSqlRawAsync("GetMessageNumber @MissionId, @Kind, @MessageId, @ParentMessageId, @SiteId, @Number OUTPUT", new SqlParameter("@MissionId", missionId), new SqlParameter("@Kind", kind), new SqlParameter("@MessageId", messageId), new SqlParameter("@ParentMessageId", parentMessageId) { Value = parentMessageId ?? (object)DBNull.Value }, new SqlParameter("@SiteId", siteID), numberParameter);

            // Unboxing throws InvalidCastException if the procedure leaves the output as DBNull.
            return (int)numberParameter.Value;
        }

        /// <summary>
        /// PostgreSQL-compatible implementation of GetMessageNumber.
        /// Returns the existing number of the message or computes and inserts the next message number.
        /// </summary>
        private async Task<int> GetMessageNumberPostgreSQL(Guid missionId, Guid messageId, Guid? parentMessageId, MessageNumberKindEnum kind)
        {
            // Serialize numbering per site, mission and kind until the surrounding transaction ends
            var ownsTransaction = Database.CurrentTransaction == null;
            // Uses the caller's transaction if there is one, so the lock and the insert end with
            // it; otherwise opens its own, which is disposed when the method ends and rolled back
            // if not committed, as on the early return below, where nothing has been written.
            await using var transaction = ownsTransaction ? await Database.BeginTransactionAsync() : null;
            // Transaction-scoped advisory lock on a hash of site, mission and kind: concurrent
            // callers with the same key wait here until the holder's transaction ends, so two
            // messages cannot read the same maximum. The key travels as a parameter through the
            // {0} placeholder. Different keys that hash to the same value also wait on each other.
            await Database.ExecuteSqlRawAsync("SELECT pg_advisory_xact_lock(hashtext({0}))", $"{siteID}:{missionId}:{kind}");

            // If a message number for this message was already created, return it

            var existing = await MessageNumbers
                .Where(mn => mn.MessageId == messageId && mn.MissionId == missionId && mn.Kind == kind && mn.SiteId == siteID)
                .Select(mn => mn.Number)
                .FirstOrDefaultAsync();

            // FirstOrDefaultAsync yields 0 when no row matches, and stored numbers start at 1, so
            // a positive value means this message was numbered before; repeated calls return the
            // same number.
            if (existing > 0)
            {
                return existing;
            }

            // Determine parent id and level

            Guid? parentId = null;
            int level;

            // ParentId and Level refer to the parent's MessageNumber row, not to the parent
            // message: ParentId takes that row's Id and Level is one deeper, so a parent at level
            // 1 gives level 2.
            if (parentMessageId.HasValue)
            {
                var parent = await MessageNumbers
                    .Where(mn => mn.MessageId == parentMessageId.Value)
                    .Select(mn => new { mn.Id, mn.Level })
                    .FirstOrDefaultAsync();

                if (parent != null)
                {
                    parentId = parent.Id;
                    level = parent.Level + 1;
                }
                else
                {
                    // A parent message without a number row is handled as if there were no parent,
                    // and the message is numbered among the top-level rows at level 1.
                    level = 1;
                    parentId = null;
                }
            }
            else
            {
                level = 1;
            }

            // Compute next number for this (missionId, kind, parentId) group

            var maxNumber = await MessageNumbers
                .Where(mn => mn.ParentId == parentId && mn.MissionId == missionId && mn.Kind == kind && mn.SiteId == siteID && mn.Level == level)
                .MaxAsync(mn => (int?)mn.Number) ?? 0;

            // Numbers count per site, mission, kind, parent row and level, and a null parentId
            // matches the top-level rows. MaxAsync over int? gives null for an empty group, so the
            // first number is 1; with 1, 2 and 3 present the next is 4.
            var nextNumber = maxNumber + 1;

            // The pre-save pass still treats this as Added: it sets DateInsertedInDatabase again,
            // copies DateCreated into DateModified, stamps SiteId and validates the row.
            MessageNumbers.Add(new MessageNumber
            {
                Id = Guid.NewGuid(),
                MissionId = missionId,
                Kind = kind,
                Number = nextNumber,
                Level = level,
                MessageId = messageId,
                ParentId = parentId,
                SiteId = siteID,
                DateCreated = DateTime.UtcNow,
                DateModified = DateTime.UtcNow,
                DateInsertedInDatabase = DateTime.UtcNow,
                DateUpdatedInDatabase = DateTime.UtcNow
            });

            // Goes through the SaveChangesAsync override, so the pre-save pass and history run,
            // and any other pending changes tracked by this context are written too.
            await SaveChangesAsync();

            // Only a transaction opened here is committed, which releases the lock; under a
            // caller's transaction the lock holds until the caller commits or rolls back.
            if (transaction != null)
            {
                await transaction.CommitAsync();
            }

            return nextNumber;
        }

        #endregion
    }
}
