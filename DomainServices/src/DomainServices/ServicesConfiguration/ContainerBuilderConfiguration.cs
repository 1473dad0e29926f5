/*
 * Registers three key-based factories with an Autofac ContainerBuilder: two for synchronization
 * event handlers and one for document archive handlers. Each registration starts with
 * RegisterScopedServiceFactory for an interface and a key enum, then pairs key values with
 * implementation types through WithConcrete. Both synchronization registrations end with a
 * WithDefaultNotFound fallback type. The public entry point runs the synchronization setup first
 * and the document archive setup second, and both private methods only add to the builder passed
 * in. Synchronization categories are split between ISynchronizationEventHandler and
 * IMissionSynchronizationEventHandler, so the registry a category sits in decides which interface
 * resolves it.
 */
using Autofac;

using Common.Enums.EntityEnums;
using Common.Extensions;

using DomainModel.Enums;

using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.DocumentArchive;
using DomainServices.Services.Synchronization.Handlers;

using Services.Synchronization.Handlers;

namespace DomainServices.ServicesConfiguration;

/// <summary>
/// Static holder for extension methods on ContainerBuilder. It keeps no state, so each call only
/// adds registrations to the builder it is given.
/// </summary>
public static class ContainerBuilderConfiguration
{
	/// <summary>
	/// Adds every factory registration defined here to the builder. Call it before the builder is
	/// built, because registrations added after Build do not reach the container that call
	/// produced.
	/// </summary>
	public static void AddDomainServicesDependencyFactories(
		this ContainerBuilder containerBuilder)
	{
		// The two setups key on different interfaces and different enum types, so each one
		// registers its own mappings.
		AddSynchronizationEventHandlerFactories(containerBuilder);
		AddDocumentArchiveReceiverFactories(containerBuilder);
	}

	/// <summary>
	/// Maps each DocumentArchiveSenderReceiverType value to the handler that carries out archive
	/// operations for that sender or receiver type. For example, MessageAttachment maps to
	/// MessageAttachmentDocumentArchiveOperationsHandlerService. Unlike the synchronization
	/// registrations, this chain sets no WithDefaultNotFound fallback, so a type value without a
	/// WithConcrete line here has neither a mapped implementation nor a fallback type.
	/// </summary>
	private static void AddDocumentArchiveReceiverFactories(this ContainerBuilder containerBuilder)
	{
		// Five key values are mapped. A new DocumentArchiveSenderReceiverType value needs its own
		// WithConcrete line here.
		containerBuilder
			.RegisterScopedServiceFactory<IDocumentArchiveOperationsHandlerService, DocumentArchiveSenderReceiverType>()
			.WithConcrete<GeneralDocumentArchiveOperationsHandlerService>(DocumentArchiveSenderReceiverType.General)
			.WithConcrete<MapLayerFileDocumentArchiveOperationsHandlerService>(DocumentArchiveSenderReceiverType.MapLayerFile)
			.WithConcrete<MessageAttachmentDocumentArchiveOperationsHandlerService>(DocumentArchiveSenderReceiverType.MessageAttachment)
			.WithConcrete<LandMarkObjectTaskAttachmentDocumentArchiveOperationsHandlerService>(DocumentArchiveSenderReceiverType.LandMarkObjectTaskAttachment)
			.WithConcrete<SimulationMessageAttachmentDocumentArchiveOperationsHandlerService>(DocumentArchiveSenderReceiverType.SimulationMessageAttachment);
	}

	/// <summary>
	/// Builds the two synchronization registries. Handlers for whole entity categories go to
	/// ISynchronizationEventHandler. Six mission sub-categories, such as Mission_Damage and
	/// MissionCheckList, go to IMissionSynchronizationEventHandler instead. Mission_Maps,
	/// Mission_Message and Mission_Victim sit in the first registry, so place a new mission
	/// category according to the interface its caller resolves.
	/// </summary>
	private static void AddSynchronizationEventHandlerFactories(this ContainerBuilder containerBuilder)
	{
		// C# evaluates the argument before the call, so the whole first chain, fallback included,
		// is built before it is passed to
		// SymbolDefinitionSyncServiceConfiguration.AddSymbolDefinitionSynchronizationEventHandlers.
		// Several keys differ from their handler names. ResourceStreamUrl maps to
		// ResourceStreamSynchronizationEventHandler, LandmarkObjectSiteSetting to
		// LandmarkObjectDatabaseSettingsSynchronizationEventHandler, CrmShiftSchedule to
		// CrmShiftScheduleEventSynchronizationEventHandler, and MobileSyncEvent to
		// MobileSyncSynchronizationEventHandler. Search by enum value when tracing a category. The
		// fallback here is MissionEventHandlerNotFound, the same type used by the mission registry
		// below.
		SymbolDefinitionSyncServiceConfiguration.AddSymbolDefinitionSynchronizationEventHandlers(
			containerBuilder
			.RegisterScopedServiceFactory<ISynchronizationEventHandler, SynchronizationEventCategory>()
			.WithConcrete<MissionSynchronizationEventHandler>(SynchronizationEventCategory.Mission)
			.WithConcrete<SessionSynchronizationEventHandler>(SynchronizationEventCategory.Session)
			.WithConcrete<SynchronizationEventHandler>(SynchronizationEventCategory.Synchronization)
			.WithConcrete<UserSynchronizationEventHandler>(SynchronizationEventCategory.User)
			.WithConcrete<RadioChannelSynchronizationEventHandler>(SynchronizationEventCategory.RadioChannel)
			.WithConcrete<AlarmKeywordSynchronizationEventHandler>(SynchronizationEventCategory.AlarmKeyword)
			.WithConcrete<CheckListSynchronizationEventHandler>(SynchronizationEventCategory.CheckList)
			.WithConcrete<PersonnelSynchronizationEventHandler>(SynchronizationEventCategory.Personnel)
			.WithConcrete<CommunicationDeviceSynchronizationEventHandler>(SynchronizationEventCategory.CommunicationDevice)
			.WithConcrete<ResourceSynchronizationEventHandler>(SynchronizationEventCategory.Resource)
			.WithConcrete<SpecialEquipmentSynchronizationEventHandler>(SynchronizationEventCategory.SpecialEquipment)
			.WithConcrete<DistrictSynchronizationEventHandler>(SynchronizationEventCategory.District)
			.WithConcrete<AbbreviationDescriptionSynchronizationEventHandler>(SynchronizationEventCategory.AbbreviationDescription)
			.WithConcrete<OrganogramAbbreviationSynchronizationEventHandler>(SynchronizationEventCategory.OrganogramAbbreviation)
			.WithConcrete<MissionPrioritySynchronizationEventHandler>(SynchronizationEventCategory.MissionPriority)
			.WithConcrete<AlarmDetailSynchronizationEventHandler>(SynchronizationEventCategory.AlarmDetail)
			.WithConcrete<ExtendedPropertySynchronizationEventHandler>(SynchronizationEventCategory.ExtendedProperty)
			.WithConcrete<ReportSynchronizationEventHandler>(SynchronizationEventCategory.Report)
			.WithConcrete<PredefinedMessageSynchronizationEventHandler>(SynchronizationEventCategory.PredefinedMessage)
			.WithConcrete<MessageTypeSynchronizationEventHandler>(SynchronizationEventCategory.MessageType)
			.WithConcrete<MessageSubTypeSynchronizationEventHandler>(SynchronizationEventCategory.MessageSubType)
			.WithConcrete<ResourceTypeSynchronizationEventHandler>(SynchronizationEventCategory.ResourceType)
			.WithConcrete<ResourceGroupNameHintSynchronizationEventHandler>(SynchronizationEventCategory.ResourceGroupNameHint)
			.WithConcrete<ResourceViewSynchronizationEventHandler>(SynchronizationEventCategory.ResourceView)
			.WithConcrete<ResourceGroupTemplateSynchronizationEventHandler>(SynchronizationEventCategory.ResourceGroupTemplate)
			.WithConcrete<VictimTriageLocationSynchronizationEventHandler>(SynchronizationEventCategory.VictimTriageLocation)
			.WithConcrete<VictimDiagnoseHintSynchronizationEventHandler>(SynchronizationEventCategory.VictimDiagnoseHint)
			.WithConcrete<VictimObservationHintSynchronizationEventHandler>(SynchronizationEventCategory.VictimObservationHint)
			.WithConcrete<MessageReceiverGroupSynchronizationEventHandler>(SynchronizationEventCategory.MessageReceiverGroup)
			.WithConcrete<MapPredefinedLayerGroupSynchronizationEventHandler>(SynchronizationEventCategory.MapPredefinedLayerGroup)
			.WithConcrete<MapPredefinedLayerSynchronizationEventHandler>(SynchronizationEventCategory.MapPredefinedLayer)
			.WithConcrete<DepartmentStationSynchronizationEventHandler>(SynchronizationEventCategory.DepartmentStation)
			.WithConcrete<RoleSynchronizationEventHandler>(SynchronizationEventCategory.Role)
			.WithConcrete<SymbolSynchronizationEventHandler>(SynchronizationEventCategory.Symbol)
			.WithConcrete<ResourceStreamSynchronizationEventHandler>(SynchronizationEventCategory.ResourceStreamUrl)
			.WithConcrete<LandmarkObjectTypeSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectType)
			.WithConcrete<LandmarkObjectCategorySynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectCategory)
			.WithConcrete<LandmarkObjectDocumentTypeSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectDocumentType)
			.WithConcrete<LandmarkObjectPredefinedTaskSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectPredefinedTask)
			.WithConcrete<LandmarkObjectBaseDataSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectBaseData)
			.WithConcrete<LandmarkObjectContactSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectContact)
			.WithConcrete<DocumentArchiveSynchronizationEventHandler>(SynchronizationEventCategory.DocumentArchive)
			.WithConcrete<TranslationSynchronizationEventHandler>(SynchronizationEventCategory.Translation)
			.WithConcrete<LandmarkObjectDocumentSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectDocument)
			.WithConcrete<LandmarkObjectFireDepartmentSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectFireDepartment)
			.WithConcrete<LandmarkObjectEquipmentSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectEquipment)
			.WithConcrete<LandmarkObjectHazardSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectHazard)
			.WithConcrete<LandmarkObjectRescueSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectRescue)
			.WithConcrete<LandmarkObjectPreventiveFpSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectPreventiveFP)
			.WithConcrete<LandmarkObjectManagerTaskSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectManagerTask)
			.WithConcrete<LandmarkObjectDatabaseSettingsSynchronizationEventHandler>(SynchronizationEventCategory.LandmarkObjectSiteSetting)
			.WithConcrete<ImageFileSynchronizationEventHandler>(SynchronizationEventCategory.Image)
			.WithConcrete<ActiveDirectoryDatabaseSettingsSynchronizationEventHandler>(SynchronizationEventCategory.ActiveDirectoryDatabaseSiteSetting)
			.WithConcrete<ActiveDirectoryCacheSynchronizationEventHandler>(SynchronizationEventCategory.ActiveDirectoryCache)
			.WithConcrete<VideoStreamUrlSynchronizationEventHandler>(SynchronizationEventCategory.VideoStreamUrl)
			.WithConcrete<ResourceTelemetryDataSynchronizationEventHandler>(SynchronizationEventCategory.ResourceTelemetryData)
			.WithConcrete<VictimTelemetryDataSynchronizationEventHandler>(SynchronizationEventCategory.VictimTelemetryData)
			.WithConcrete<BraneMexLiveApiUserSynchronizationEventHandler>(SynchronizationEventCategory.BraneMexLiveApiUser)
			.WithConcrete<BlockedFileExtensionsSettingSynchronizationEventHandler>(SynchronizationEventCategory.BlockedFileExtensionSetting)
			.WithConcrete<MissionMapSynchronizationEventHandler>(SynchronizationEventCategory.Mission_Maps)
			.WithConcrete<MessageSynchronizationEventHandler>(SynchronizationEventCategory.Mission_Message)
			.WithConcrete<MissionVictimSynchronizationEventHandler>(SynchronizationEventCategory.Mission_Victim)
			.WithConcrete<CrmTimelineEventSynchronizationEventHandler>(SynchronizationEventCategory.CrmTimelineEvent)
			.WithConcrete<CrmShiftScheduleEventSynchronizationEventHandler>(SynchronizationEventCategory.CrmShiftSchedule)
			.WithConcrete<MaximumAttachmentSizeFromLocalDriveSettingSynchronizationEventHandler>(SynchronizationEventCategory.MaximumAttachmentSizeFromLocalDrive)
			.WithConcrete<SystemSynchronizationEventHandler>(SynchronizationEventCategory.System)
			.WithConcrete<MobileSyncSynchronizationEventHandler>(SynchronizationEventCategory.MobileSyncEvent)
			.WithDefaultNotFound<MissionEventHandlerNotFound>());

		// This second registry uses the same SynchronizationEventCategory enum but is resolved
		// through IMissionSynchronizationEventHandler. A category mapped only in the first
		// registry has no concrete type here and is covered only by the
		// MissionEventHandlerNotFound fallback type.
		containerBuilder
			.RegisterScopedServiceFactory<IMissionSynchronizationEventHandler, SynchronizationEventCategory>()
			.WithConcrete<MissionDamageSynchronizationEventHandler>(SynchronizationEventCategory.Mission_Damage)
			.WithConcrete<MissionCheckListSynchronizationEventHandler>(SynchronizationEventCategory.MissionCheckList)
			.WithConcrete<MissionOrganogramSynchronizationEventHandler>(SynchronizationEventCategory.Mission_Organogram)
			.WithConcrete<MissionResourceSynchronizationEventHandler>(SynchronizationEventCategory.Mission_Resource)
			.WithConcrete<MissionMapUserSettingSynchronizationEventHandler>(SynchronizationEventCategory.Mission_MapUserSetting)
			.WithConcrete<MissionSimulationEntitySynchronizationEventHandler>(SynchronizationEventCategory.Mission_SimulationEntity)
			.WithDefaultNotFound<MissionEventHandlerNotFound>();
	}
}
