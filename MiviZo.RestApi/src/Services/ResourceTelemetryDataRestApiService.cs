/*
 * Stores telemetry readings per telemetry id as a JSON array of rows, and serves them back to REST
 * callers. On a write, AddOrUpdateByTelemetryId either adds a new record or combines the stored
 * JSON with the incoming rows, then saves. After a successful save, SetTelemetryDataExtension
 * reloads the entity, lets every ITelemetryExtendedValue derive field values from previous and
 * current rows, and saves again. If a watched key changed, it notifies through MediatR and the
 * client notifier. AddOrUpdateAware maintains the mapping from telemetry id to resource, and on
 * later calls also forwards telemetry rows and an external GPS position.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Interfaces;
using Common;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.JsonConverters;
using Contracts.Mission.Resources;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Telemetry;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Telemetry;
using DomainServices.Notifications;
using DomainServices.Notifications.Markers;
using DomainServices.Services.Telemetry.TelemetryDataExtension;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Resources;
using MediatR;
using Microsoft.EntityFrameworkCore;
using EntityFrameworkQueryableExtensions = Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions;
using Common.Enums;

namespace MiviZo.RestApi.Services
{
    public class ResourceTelemetryDataRestApiService : BaseTelemetryDataRestApiService, IResourceTelemetryDataRestApiService
    {
        private readonly IRepository<ResourceTelemetryData> resourceTelemetryDataRepository;
        private readonly IResourceTelemetryDataService resourceTelemetryDataService;
        private readonly ITelemetryExtendedValue[] telemetryExtendedValues;
        private readonly IMissionResourceWithTelemetryQueryProvider missionResourceWithTelemetryQueryProvider;
        private readonly IResourceTelemetryContractCreator resourceTelemetryContractCreator;
        private readonly IMediator mediator;
        private readonly IMissionResourceChangeClientNotifier missionResourceChangeClientNotifier;
        private readonly IRepository<AwareMapping> awareMappingRepository;
        private readonly IResourceGPSPositionSubservice resourceGpsPositionSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;


        /// <summary>
        /// Telemetry keys whose change, as reported by an extension, triggers notifications; a
        /// change to any other key is saved silently.
        /// </summary>
        private readonly ProcessableTelemetryDataKey[] ACCEPTED_TELEMETERY_DATA_KEYS =
        [
            TelemetryDataAlarm.TelemetryDataKey,
            TelemetryDataRoll.TelemetryDataKey,
            TelemetryDataPitch.TelemetryDataKey,
            TelemetryDataYaw.TelemetryDataKey,
            TelemetryDataVitalDataStatus.TelemetryDataKey
        ];

        public ResourceTelemetryDataRestApiService(IRepository<ResourceTelemetryData> resourceTelemetryDataRepository, IResourceTelemetryDataService resourceTelemetryDataService, ITelemetryExtendedValue[] telemetryExtendedValues, IMissionResourceWithTelemetryQueryProvider missionResourceWithTelemetryQueryProvider, IResourceTelemetryContractCreator resourceTelemetryContractCreator, IMediator mediator, IMissionResourceChangeClientNotifier missionResourceChangeClientNotifier, IRepository<AwareMapping> awareMappingRepository, IResourceGPSPositionSubservice resourceGpsPositionSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.resourceTelemetryDataRepository = resourceTelemetryDataRepository;
            this.resourceTelemetryDataService = resourceTelemetryDataService;
            this.telemetryExtendedValues = telemetryExtendedValues;
            this.missionResourceWithTelemetryQueryProvider = missionResourceWithTelemetryQueryProvider;
            this.resourceTelemetryContractCreator = resourceTelemetryContractCreator;
            this.mediator = mediator;
            this.missionResourceChangeClientNotifier = missionResourceChangeClientNotifier;
            this.awareMappingRepository = awareMappingRepository;
            this.resourceGpsPositionSubservice = resourceGpsPositionSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        /// <summary>
        /// SingleOrDefaultAsync yields null when no record has this telemetry id, which selects
        /// Add; it throws if two or more records share the id, so the id must stay unique.
        /// </summary>
        public async Task<OperationResultContract> AddOrUpdateByTelemetryId(string telemetryId, ResourceTelemetryDataRestApiContract resourceTelemetryDataContract)
        {
            ResourceTelemetryData entityResourceTelemetry = await resourceTelemetryDataRepository.GetAll().Where(o => o.TelemetryId == telemetryId).SingleOrDefaultAsync();
            if (entityResourceTelemetry == null)
            {
                return await Add(telemetryId, resourceTelemetryDataContract);
            }
            else
            {
                return await Update(entityResourceTelemetry, resourceTelemetryDataContract);
            }
        }

        public async Task<OperationResultContract> AddOrUpdateAware(AwareRestApiContract contract)
        {
            try
            {
                // The repository lookups, the nested telemetry update and the GPS change all run
                // inside the scope opened here, which is disposed when the method returns or
                // throws.
                using (dataContextProvider.CreateSharedDataContextScope())
                {
                    AwareMapping existingMapping = await awareMappingRepository.GetFirstOrDefaultAsync(x => string.Equals(x.TelemetryId, contract.TelemetryId));

                    // When no mapping exists, the method returns right after creating it, so
                    // telemetry data and map coordinates sent with this first call are not
                    // applied.
                    if (existingMapping == null)
                    {
                        // Name defaults to the telemetry id and is replaced only by a non-blank
                        // contract name.
                        AwareMapping newMapping = new()
                        {
                            Name = contract.TelemetryId,
                            TelemetryId = contract.TelemetryId
                        };

                        if (!string.IsNullOrWhiteSpace(contract.Name))
                        {
                            newMapping.Name = contract.Name;
                        }

                        Guid id = await awareMappingRepository.AddAsync(newMapping);
                        // Success is judged by the returned id alone: an empty Guid means the add
                        // failed.
                        return new AddOperationResultContract(id, id != Guid.Empty, "");
                    }

                    // A null, empty or whitespace name leaves the stored name unchanged, so
                    // callers can omit it on later calls.
                    existingMapping.Name = !string.IsNullOrWhiteSpace(contract.Name) ? contract.Name : existingMapping.Name;
                    await awareMappingRepository.UpdateAsync(existingMapping);

                    bool sucess = true;

                    // Telemetry is forwarded only when rows are present, and the overall success
                    // starts from that result.
                    if (contract.TelemetryData != null)
                    {
                        ResourceTelemetryDataRestApiContract telContract = new()
                        {
                            TelemetryId = contract.TelemetryId,
                            Data = contract.TelemetryData
                        };

                        var res = await AddOrUpdateByTelemetryId(contract.TelemetryId, telContract);
                        sucess = res.Success;
                    }

                    // Both coordinates must be present; a call with only one of them skips the GPS
                    // update without reporting failure.
                    if (contract.MapLatitude.HasValue && contract.MapLongitude.HasValue)
                    {
                        // The resource id comes from the stored mapping, not from the contract, so
                        // the position goes to whichever resource the mapping points at.
                        ChangeGPSPositionContract gpsContract = new()
                        {
                            ResourceId = existingMapping.ResourceId,
                            TelemetryId = existingMapping.TelemetryId,
                            Latitude = contract.MapLatitude.Value,
                            Longitude = contract.MapLongitude.Value,
                            DateModified = contract.ExternalTimeStamp
                        };

                        var res = await resourceGpsPositionSubservice.ChangeGPSPosition(gpsContract, ResourceDataSourceEnum.External, true);

                        // An older position counts as success along with Saved, so out-of-order
                        // reports do not fail the call. Any other result marks failure, and an
                        // earlier telemetry failure is never overwritten by a good GPS result.
                        if (sucess && res is not (ResourceUpdateResultEnum.Saved or ResourceUpdateResultEnum.TimeOfPositionIsOlder))
                        {
                            sucess = false;
                        }
                    }

                    return new OperationResultContract(sucess, "");
                }
            }
            catch (Exception e)
            {
                // Any exception becomes a failed result carrying its message instead of
                // propagating to the caller.
                return new OperationResultContract(false, "Error while adding or updating Aware mapping: " + e.Message);
            }
        }

        private async Task<OperationResultContract> Add(string telemetryId, ResourceTelemetryDataRestApiContract resourceTelemetryDataContract)
        {
            // The incoming rows are stored as they are, since there is nothing to combine them
            // with.
            string telemetryDataJson = JsonHelper.ToJson(resourceTelemetryDataContract.Data);

            AddOperationResultContract result = await resourceTelemetryDataService.Add(new ResourceTelemetryDataContract
            {
                TelemetryDataJson = telemetryDataJson,
                TelemetryId = telemetryId
            });

            if (result.Success)
            {
                // Passing null as the previous rows makes SetTelemetryDataExtension notify
                // unconditionally for a new record.
                await SetTelemetryDataExtension(telemetryId, null, resourceTelemetryDataContract.Data);
            }

            return result;
        }

        private async Task<OperationResultContract> Update(ResourceTelemetryData resourceTelemetryEntity, ResourceTelemetryDataRestApiContract resourceTelemetryDataContract)
        {
            string telemetryId = resourceTelemetryEntity.TelemetryId;
            // The stored rows are parsed before the combine step so the extensions can compare old
            // and new values.
            TelemetryDataRowRestApiContract[] previousData = JsonHelper.ToObject<TelemetryDataRowRestApiContract[]>(resourceTelemetryEntity.TelemetryDataJson);
            TelemetryDataRowRestApiContract[] currentData = UpdateTelemetryData(resourceTelemetryEntity.TelemetryDataJson, resourceTelemetryDataContract.Data);
            string telemetryDataJson = JsonHelper.ToJson(currentData);

            // The derived fields are copied from the entity unchanged; this first save only
            // replaces the JSON, and the extensions recompute those fields afterwards.
            OperationResultContract result = await resourceTelemetryDataService.Edit(new ResourceTelemetryDataContract
            {
                TelemetryDataJson = telemetryDataJson,
                TelemetryId = telemetryId,
                Id = resourceTelemetryEntity.Id,
                AlarmState = resourceTelemetryEntity.AlarmState,
                Roll = resourceTelemetryEntity.Roll,
                Pitch = resourceTelemetryEntity.Pitch,
                Yaw = resourceTelemetryEntity.Yaw,
                VitalDataStatus = resourceTelemetryEntity.VitalDataStatus
            });

            if (result.Success)
            {
                await SetTelemetryDataExtension(telemetryId, previousData, currentData);
            }

            return result;
        }

        public async Task<List<ResourceTelemetryDataRestApiContract>> Get()
        {
            return await GetTelemetryDataForRestApi();
        }

        public async Task<ResourceTelemetryDataRestApiContract> Get(string telemetryId)
        {
            // Returns null when no record has the telemetry id; if several match, the first one is
            // returned.
            return (await GetTelemetryDataForRestApi(telemetryId)).FirstOrDefault();
        }

        private async Task<List<ResourceTelemetryDataRestApiContract>> GetTelemetryDataForRestApi(string telemetryId = null)
        {
            IQueryable<ResourceTelemetryData> query = resourceTelemetryDataRepository.GetAll();

            if (telemetryId != null)
            {
                query = query.Where(x => x.TelemetryId == telemetryId);
            }

            // The JSON parse sits in the final projection, which EF Core cannot translate to SQL,
            // so it runs in memory for each fetched row.
            return await query.Select(x => new ResourceTelemetryDataRestApiContract
            {
                Data = JsonHelper.ToObject<TelemetryDataRowRestApiContract[]>(x.TelemetryDataJson),
                TimeStamp = x.DateModified,
                TelemetryId = x.TelemetryId
            }).ToListAsync();
        }

        private async Task SetTelemetryDataExtension(string telemetryId, TelemetryDataRowRestApiContract[] previousTelemetryDataValues, TelemetryDataRowRestApiContract[] currentTelemetryDataValues)
        {
            // Reloads the record just saved by Add or Update; SingleAsync throws if it is missing
            // or duplicated.
            ResourceTelemetryData entityResourceTelemetry = await resourceTelemetryDataRepository.GetAll().Where(o => o.TelemetryId == telemetryId).SingleAsync();
            List<SetTelemetryResultContract> results = [];

            // Extensions run one after another in array order against the same entity, so a later
            // one sees the changes an earlier one made to it.
            foreach (ITelemetryExtendedValue telemetryDataExtension in telemetryExtendedValues)
            {
                results.Add(await telemetryDataExtension.SetResourceTelemetryDataValue(entityResourceTelemetry, previousTelemetryDataValues, currentTelemetryDataValues));
            }

            // A second save persists the fields the extensions set on the entity, keeping the JSON
            // just written.
            await resourceTelemetryDataService.Edit(new ResourceTelemetryDataContract
            {
                TelemetryDataJson = entityResourceTelemetry.TelemetryDataJson,
                TelemetryId = entityResourceTelemetry.TelemetryId,
                Id = entityResourceTelemetry.Id,
                AlarmState = entityResourceTelemetry.AlarmState,
                Roll = entityResourceTelemetry.Roll,
                Pitch = entityResourceTelemetry.Pitch,
                Yaw = entityResourceTelemetry.Yaw,
                VitalDataStatus = entityResourceTelemetry.VitalDataStatus
            });

            // Notifies when the record is new, or when at least one extension reports a change for
            // a key in the accepted list. For example, a changed pitch notifies, while a changed
            // result for a key outside the list alone does not.
            if (previousTelemetryDataValues == null || results.Any(x => x.HasChanged && ACCEPTED_TELEMETERY_DATA_KEYS.Contains(x.TelemetryDataKey)))
            {
                await SendNotifications(telemetryId);
            }
        }

        /// <summary>
        /// Sends one MediatR event and one client change event per mission resource linked to the
        /// telemetry id; if none are linked, nothing is sent.
        /// </summary>
        private async Task SendNotifications(string telemetryId)
        {
            // The telemetry is loaded once and reused for every mission resource in the loop.
            ResourceTelemetryDataContract telemetryData = await resourceTelemetryDataService.GetResourceTelemetryData(telemetryId);
            // Projecting to an anonymous type fetches only the needed columns, including the
            // mission's main department station through the navigation property.
            foreach (var item in await missionResourceWithTelemetryQueryProvider.GetQuery(telemetryId).Select(x => new
            {
                Id = x.Id,
                ResourceId = x.ResourceId,
                MissionId = x.MissionId,
                SiteId = x.SiteId,
                ResourceMissionStatusEnum = x.ResourceMissionStatusEnum,
                MainDepartmentStationId = x.Mission.MainDepartmentStationId
            }).ToListAsync())
            {
                // Publish awaits the notification handlers before the client notifier is called
                // for the same item.
                await mediator.Publish(
                    new ResourceTelemetryDataUpdated
                    {
                        ResourceId = item.ResourceId,
                        MissionId = item.MissionId,
                        SiteId = item.SiteId,
                        Telemetry = (TelemetryContract)resourceTelemetryContractCreator.Create(telemetryId, telemetryData.AlarmState, telemetryData.Roll, telemetryData.Pitch, telemetryData.Yaw, telemetryData.TelemetryDataJson),
                        AppliesToAllMapTypes = true
                    }
                );

                // Each mission resource is reported as an Update with its current mission status,
                // so clients refresh that entry.
                await missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = item.MissionId,
                    DepartmentStationId = item.MainDepartmentStationId,
                    MissionResourceId = item.Id,
                    ResourceMissionStatus = item.ResourceMissionStatusEnum
                });
            }
        }
    }
}
