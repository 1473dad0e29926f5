/*
 * Imports one exported item of a CXDF package into the database, choosing the work by the item's
 * kind. ProcessExportDetail clears the change tracker and builds a CxdfProcessingContext. For most
 * kinds the context is preloaded with the values already stored for that kind, and some kinds also
 * get lookup lists or empty pending-add collections. It then hands the detail, the reaction mode
 * and the context to ProcessExportDetailCommon along with a handler, which receives JSON strings
 * to deserialize. The handlers shown here replace singleton settings, pass licence XML on while
 * ignoring its errors, add categories and types and queue them for parent linking, or only count
 * rows as skipped, reporting progress through IncreaseAddedCount and IncreaseSkippedCount.
 */
using Common.Enums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Administration.Licenses;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Administration.CxdfImport;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DomainServices.Services.Administration.CxdfImport;

internal partial class CxdfImportService : ICxdfImportService
{
    /// <summary>
    /// Chooses a context and a handler from detail.Item, then awaits ProcessExportDetailCommon
    /// once. An item kind not listed in the switch matches no case, so nothing is imported and no
    /// count changes. Each "?? []" turns a null result from a GetUniqueValues call into an empty
    /// collection, so the handler then sees no existing values for that kind rather than null.
    /// </summary>
    private async Task ProcessExportDetail(CxdfExportDetail detail, ReactionIfErrorEnum ifExist)
    {
        // Logs only the item kind, not its data, before any database work starts.
        logger.Info(detail.Item.ToString());
        // The context from the provider is used here only to clear its change tracker, so entities
        // tracked during earlier work are dropped before this item's lookups and writes begin.
        DataEntitiesContext dbContext = dataContextProvider.Get();
        dbContext.ChangeTracker.Clear();
        switch (detail.Item)
        {
            case ExportItemEnum.Mission:
            {
                        // Missions are checked against the unique values the mission service
                        // reports as already stored.
                        var context = new CxdfProcessingContext
                        {
                            UniqueValues = (await missionService.GetUniqueValues()) ?? []
                        };
                        await ProcessExportDetailCommon(detail, ifExist, context, ProcessMission);
                        break;
            }
            case ExportItemEnum.Email:
            {
                // No unique values are loaded for email, because ProcessEmail replaces the stored
                // setting instead of matching against existing rows.
                var context = new CxdfProcessingContext { UniqueValues = [] };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessEmail);
                break;
            }
            case ExportItemEnum.Licence:
            {
                // ProcessLicence never reads its context, so the empty unique values here have no
                // effect on the licence import.
                var context = new CxdfProcessingContext { UniqueValues = [] };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessLicence);
                break;
            }
            case ExportItemEnum.SyncSettings:
            {
                // ProcessSyncSettings never reads its context either; the stored configuration is
                // deleted and replaced whatever the reaction mode.
                var context = new CxdfProcessingContext { UniqueValues = [] };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessSyncSettings);
                break;
            }
            case ExportItemEnum.MessageType:
            {
                // Message types are checked against the values already held by messageTypeService.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await messageTypeService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessMessageTypes);
                break;
            }
            case ExportItemEnum.JobType:
            {
                // Job types are matched against the unique values of messageSubTypeService, not a
                // service of their own.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await messageSubTypeService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessJobType);
                break;
            }
            case ExportItemEnum.PredefineMessage:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await predefinedMessageService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessPredefinedMessage);
                break;
            }
            case ExportItemEnum.AlarmKeyword:
            {
                // Alarm keywords are handled by ProcessMissionAbbreviation, using the existing
                // values from alarmKeywordService.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await alarmKeywordService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessMissionAbbreviation);
                break;
            }
            case ExportItemEnum.AlarmDetail:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await alarmDetailService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessAlarmDetail);
                break;
            }
            case ExportItemEnum.RadioChannel:
            {
                // RadioChannelsToAdd starts as an empty collection that the handler can fill while
                // the channel rows are processed.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await radioChannelService.GetUniqueValues()) ?? [],
                    RadioChannelsToAdd = []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessRadioChannel);
                break;
            }
            case ExportItemEnum.SectionAbbreviation:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await predefinedOrganogramService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessSectionAbbreviation);
                break;
            }
            case ExportItemEnum.StagingAreaAbreviation:
            {
                // No context is built for this kind; null! is passed because its handler only
                // counts the row as skipped and never touches the context.
                await ProcessExportDetailCommon(detail, ifExist, null!, ProcessStagingAreaAbreviation);
                break;
            }
            case ExportItemEnum.Symbols:
            {
                // Symbols get an empty SymbolsToAdd collection next to the existing unique values,
                // in the same way as radio channels.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await symbolService.GetUniqueValues()) ?? [],
                    SymbolsToAdd = []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessSymbols);
                break;
            }
            case ExportItemEnum.ResourcesTypes:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await resourceTypeService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessResourcesTypes);
                break;
            }
            case ExportItemEnum.PredefinedResources:
            {
                // Predefined resources also get the current monitoring-id-to-resource-id mapping
                // from resourceDeviceReadingSubservice, plus an empty ResourcesToAdd collection.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await resourceService.GetUniqueValues()) ?? [],
                    MonitoringIdWithResourceId = await resourceDeviceReadingSubservice.GetMonitoringIdWithResourceId(),
                    ResourcesToAdd = []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessPredefinedResources);
                break;
            }
            case ExportItemEnum.PredefinedGroups:
            {
                // Predefined groups load every stored resource type, department station, radio
                // channel and symbol into lists on the context. This happens once for the whole
                // item, so the handler can resolve these references from memory.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await resourceGroupTemplateService.GetUniqueValues()) ?? [],
                    ResourceGroupsToAdd = [],
                    ResourceTypeList = await resourceTypeRepository.GetAll().ToListAsync(),
                    DepartmentStationList = await departmentStationRepository.GetAll().ToListAsync(),
                    RadioChannelList = await radioChannelRepository.GetAll().ToListAsync(),
                    SymbolList = await symbolRepository.GetAll().ToListAsync()
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessPredefinedGroups);
                break;
            }
            case ExportItemEnum.Layers:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await mapPredefinedLayerService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessLayers);
                break;
            }
            case ExportItemEnum.Hospitals:
            {
                // Hospitals take their existing values from landmarkObjectDataService. The
                // Stations case uses the same service but collects into StationsToAdd, whereas
                // this case collects into HospitalsToAdd.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await landmarkObjectDataService.GetUniqueValues()) ?? [],
                    HospitalsToAdd = []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessHospitals);
                break;
            }
            case ExportItemEnum.EmergencyLocation:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await victimTriageLocationService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessVictimTriageLocations);
                break;
            }
            case ExportItemEnum.Roles:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await roleService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessRoles);
                break;
            }
            // Both user kinds share one path: the same unique values from userService and the same
            // ProcessUsers handler.
            case ExportItemEnum.Users:
            case ExportItemEnum.UserRedesigned:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await userService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessUsers);
                break;
            }
            case ExportItemEnum.Abbreviations:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await messageAbbreviationService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessAbbreviations);
                break;
            }
            case ExportItemEnum.LayerGroups:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await mapPredefinedLayerGroupService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessLayerGroups);
                break;
            }
            case ExportItemEnum.ArcGisAccount:
            {
                // The ArcGIS account kind gets no context; ProcessArcGisAccount is given null! and
                // must not read it.
                await ProcessExportDetailCommon(detail, ifExist, null!, ProcessArcGisAccount);
                break;
            }
            case ExportItemEnum.Observations:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await victimObservationHintService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessObservations);
                break;
            }
            case ExportItemEnum.Diagnosis:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await victimDiagnoseHintService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessDiagnosis);
                break;
            }
            case ExportItemEnum.ReceiverGroups:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await messageReceiverGroupService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessReceiverGroups);
                break;
            }
            case ExportItemEnum.PredefinedGroupsGroupLeaders:
            {
                // Group leaders of predefined groups are passed a null! context, which their
                // handler ignores because it only counts the row as skipped.
                await ProcessExportDetailCommon(detail, ifExist, null!, ProcessPredefinedGroupsGroupLeaders);
                break;
            }
            case ExportItemEnum.CommunicationDeviceIdentification:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await communicationDeviceService.GetUniqueValues()) ?? []
                };
                // Communication device identifications are imported by
                // ProcessPredefinedMonitoringId, checked against communicationDeviceService's
                // existing values.
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessPredefinedMonitoringId);
                break;
            }
            case ExportItemEnum.DepartmentStation:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await departmentStationService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessDepartmentStation);
                break;
            }
            case ExportItemEnum.CategoriesAndTypes:
            {
                // The context is created with no properties set, so UniqueValues keeps its
                // default.
                var context = new CxdfProcessingContext();
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessCategoriesAndTypes);
                break;
            }
            case ExportItemEnum.Folders:
            {
                // Folders, telematics, map templates and on-map objects each pass null! as the
                // context, since all four handlers only count rows as skipped.
                await ProcessExportDetailCommon(detail, ifExist, null!, ProcessFolders);
                break;
            }
            case ExportItemEnum.Telematics:
            {
                await ProcessExportDetailCommon(detail, ifExist, null!, ProcessTelematics);
                break;
            }
            case ExportItemEnum.MapTemplates:
            {
                await ProcessExportDetailCommon(detail, ifExist, null!, ProcessMapTemplates);
                break;
            }
            case ExportItemEnum.OnMaps:
            {
                await ProcessExportDetailCommon(detail, ifExist, null!, ProcessOnMaps);
                break;
            }
            case ExportItemEnum.Stations:
            {
                // Stations use landmarkObjectDataService, as hospitals do, but collect pending
                // rows in StationsToAdd.
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await landmarkObjectDataService.GetUniqueValues()) ?? [],
                    StationsToAdd = []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessStations);
                break;
            }
            case ExportItemEnum.MissionPriority:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await missionPriorityService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessMissionPriority);
                break;
            }
            case ExportItemEnum.Districts:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await districtService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessDistricts);
                break;
            }
            case ExportItemEnum.SpecialEquipments:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await specialEquipmentService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessSpecialEquipments);
                break;
            }
            case ExportItemEnum.Reports:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await reportsService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessReports);
                break;
            }
            case ExportItemEnum.ActiveDirectoryGroup:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await activeDirectorySettingsService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessActiveDirectoryGroup);
                break;
            }
            case ExportItemEnum.UsersTypesActiveDirectoryGroup:
            {
                var context = new CxdfProcessingContext
                {
                    UniqueValues = (await activeDirectoryUserTypesService.GetUniqueValues()) ?? []
                };
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessActiveDirectoryUserTypesMappings);
                break;
            }
            case ExportItemEnum.SymbolBuilder:
            {
                // Symbol builder data, like categories and types, gets a context with no preloaded
                // values.
                var context = new CxdfProcessingContext();
                await ProcessExportDetailCommon(detail, ifExist, context, ProcessSymbolBuilder);
                break;
            }
        }
    }
    /// <summary>
    /// Replaces the synchronization configuration with the imported one; ifExist and context are
    /// not used. The first stored configuration is fetched and deleted, and then the entity built
    /// from the contract is added. If several configurations were stored, only the first one is
    /// removed.
    /// </summary>
    private async Task ProcessSyncSettings(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
    {
        var contract = JsonConvert.DeserializeObject<SynchronizationConfigurationFormInputContractBase>(data);
        SynchronizationConfiguration? old = await synchronizationConfigurationRepository.GetFirstOrDefaultAsync();
        // The delete runs before the add, so the imported configuration is not stored next to the
        // configuration it replaces.
        if (old != null) await synchronizationConfigurationRepository.DeleteAsync(old);
        // The entity comes from the contract's GetEntity, so only what that contract carries is
        // stored.
        SynchronizationConfiguration entity = contract.GetEntity();
        await synchronizationConfigurationRepository.AddAsync(entity);
        // A replaced configuration is still counted as added, because no separate replacement
        // count is used.
        await IncreaseAddedCount();
    }
    /// <summary>
    /// Sends the licence XML and the activation XML from the contract to
    /// licenseActivationSavingService, each in its own try block. A failure saving one does not
    /// stop the other. The row is counted as added in every case, even when both values are empty
    /// or both calls throw.
    /// </summary>
    private async Task ProcessLicence(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
    {
        var contract = JsonConvert.DeserializeObject<LicenseFormInputContractBase>(data);
        
        // The empty catch drops any exception from saving the licence XML, so the activation XML
        // is still tried and the import carries on.
        try
        {
            if (!string.IsNullOrEmpty(contract.XML))
                await licenseActivationSavingService.AddLicenseXml(contract.XML);
        }
        catch { }
        
        // Empty or null activation XML is skipped. Any exception from saving it is also dropped,
        // so the row is counted as added either way.
        try
        {
            if (!string.IsNullOrEmpty(contract.ActivationXML))
                await licenseActivationSavingService.AddActivationXml(contract.ActivationXML);
        }
        catch { }
        
        await IncreaseAddedCount();
    }
    /// <summary>
    /// Replaces the stored email setting with the imported one, but only when the contract carries
    /// an Email. Without one the row is neither added nor counted, and the existing setting stays.
    /// </summary>
    private async Task ProcessEmail(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
    {
        var contract = JsonConvert.DeserializeObject<EmailExportContract>(data);
        if (contract.Email != null)
        {
            // Only the first stored setting is deleted before the imported entity is added
            // directly through the repository.
            Email? setting = await emailRepository.GetFirstOrDefaultAsync();
            if (setting != null) await emailRepository.DeleteAsync(setting);
            await emailRepository.AddAsync(contract.Email);
            await IncreaseAddedCount();
        }
    }
    /// <summary>
    /// Missions go through the mission service like the other kinds; matching is on the mission id.
    /// </summary>
    private Task ProcessMission(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
        => AddOrEditImportedEntity(JsonConvert.DeserializeObject<global::Contracts.Import.MissionFormImportInputContract>(data), ifExist, context, missionService, missionService);

    /// <summary>
    /// A row is a landmark object type when it carries a symbol, otherwise an object category. The
    /// context holds no unique values for this kind, so every row is added; parents are linked by
    /// name in ConnectCategoryAndTypeWithParent.
    /// </summary>
    private async Task ProcessCategoriesAndTypes(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
    {
        // Each string is first read as a type contract, because only the SymbolId decides which
        // kind of row it is. The same string is read again as a category contract when that id is
        // Guid.Empty.
        var typeContract = JsonConvert.DeserializeObject<global::Contracts.Administration.ObjectManagement.LandmarkObjectTypImportContract>(data);

        if (typeContract.SymbolId == Guid.Empty)
        {
            var categoryContract = JsonConvert.DeserializeObject<global::Contracts.Administration.ObjectManagement.ObjectCategoryImportContract>(data);
            // ParentId is cleared before adding. The parent is linked afterwards by
            // ParentCategoryName, using the entry queued in parentObjectCategory.
            categoryContract.ParentId = null;
            // The contract's Id is overwritten with the id returned by Add. The queued contract
            // then carries the id of the row just stored when it is linked to its parent later.
            categoryContract.Id = (await objectCategoryService.Add(categoryContract)).Id;
            await IncreaseAddedCount();

            // Only categories that name a parent are queued, so top-level categories are added
            // once and never revisited.
            if (!string.IsNullOrEmpty(categoryContract.ParentCategoryName))
                parentObjectCategory.Add(Tuple.Create(categoryContract, categoryContract.ParentCategoryName));
            // Returning here stops a category row from also being added as a landmark object type.
            return;
        }

        // CategoryId is cleared in the same way. The category link is restored later through
        // parentObjectForTypeContract, by the parent category's name.
        typeContract.CategoryId = null;
        // The id returned by landmarkObjectTypeService.Add replaces the contract's Id, so the
        // queued tuple points at the stored type.
        typeContract.Id = (await landmarkObjectTypeService.Add(typeContract)).Id;
        await IncreaseAddedCount();

        if (!string.IsNullOrEmpty(typeContract.ParentCategoryName))
            parentObjectForTypeContract.Add(Tuple.Create(typeContract, typeContract.ParentCategoryName));
    }

    /// <summary>
    /// Staging area abbreviations, group leaders of predefined groups, folders, telematics, map
    /// templates and on-map objects have no import routine in this version: each row is counted as
    /// skipped. These kinds get no context.
    /// </summary>
    private Task ProcessStagingAreaAbreviation(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context) => IncreaseSkippedCount();

    /// <summary>
    /// Each of these handlers ignores data, ifExist and context. The null! contexts passed from
    /// ProcessExportDetail are therefore never dereferenced, and each call adds one to the skipped
    /// count.
    /// </summary>
    private Task ProcessPredefinedGroupsGroupLeaders(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context) => IncreaseSkippedCount();

    /// <summary>
    /// Folders are counted as skipped row by row, just like the other kinds with no import logic.
    /// </summary>
    private Task ProcessFolders(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context) => IncreaseSkippedCount();

    /// <summary>
    /// Telematics rows take the same skip path and leave the database unchanged.
    /// </summary>
    private Task ProcessTelematics(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context) => IncreaseSkippedCount();

    /// <summary>
    /// Map template rows are counted as skipped without being deserialized.
    /// </summary>
    private Task ProcessMapTemplates(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context) => IncreaseSkippedCount();

    /// <summary>
    /// On-map rows are also only counted as skipped, so the import's totals still show that they
    /// were present.
    /// </summary>
    private Task ProcessOnMaps(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context) => IncreaseSkippedCount();
}
