/*
 * Applies telemetry updates, keyed by a monitoring id, to resources: FMS status changes and GPS
 * positions. For FMS, the reading subservice resolves the monitoring id to resource ids, and the
 * FMS subservice then changes the status of each matched resource in turn, tagged with the
 * Telemetry source. For GPS, the whole update goes to the GPS position subservice in one call, and
 * its result enum is returned as is. Both responses echo the monitoring id back to the caller.
 */
using MiviZo.AgentsApi.Contracts.Resources;
using MiviZo.AgentsApi.Interfaces;
using Common.Enums.EntityEnums;
using Contracts.Mission.Resources;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using Interfaces.Resources;

namespace MiviZo.AgentsApi.Services
{
    /// <summary>
    /// The dependencies are protected, so derived services can reuse the same subservices and
    /// repository.
    /// </summary>
    public class BaseResourceService : IBaseResourceService
    {
        protected readonly IResourceDeviceReadingSubservice resourceDeviceReadingSubservice;
        protected readonly IResourceFMSSubservice resourceFMSSubservice;
        protected readonly IResourcePositionSubservice resourcePositionSubservice;
        protected readonly IMissionResourceMarkerSubservice missionResourceMarkerSubservice;
        protected readonly IRepository<MissionResource> missionResourceRepository;
        protected readonly IResourceGPSPositionSubservice resourceGPSPositionSubservice;

        public BaseResourceService(IResourceGPSPositionSubservice resourceGPSPositionSubservice,
                                   IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
                                   IResourceFMSSubservice resourceFMSSubservice,
                                   IResourcePositionSubservice resourcePositionSubservice,
                                   IMissionResourceMarkerSubservice missionResourceMarkerSubservice,
                                   IRepository<MissionResource> missionResourceRepository)
        {
            this.resourceGPSPositionSubservice = resourceGPSPositionSubservice;
            this.resourceDeviceReadingSubservice = resourceDeviceReadingSubservice;
            this.resourceFMSSubservice = resourceFMSSubservice;
            this.resourcePositionSubservice = resourcePositionSubservice;
            this.missionResourceMarkerSubservice = missionResourceMarkerSubservice;
            this.missionResourceRepository = missionResourceRepository;
        }

        public async Task<BaseUpdateResourceFMSResponseContract> UpdateResourceFMS(BaseUpdateResourceFMSContract updateResourceFMSContract)
        {
            // The response carries the monitoring id, or the default of its type when the id is
            // null.
            var result = new BaseUpdateResourceFMSResponseContract(updateResourceFMSContract.MonitoringId.GetValueOrDefault());

            // The monitoring id is passed to the lookup as a string, and the lookup may match more
            // than one resource.
            ResourcesByMonitoringIdContract resourceIds = await resourceDeviceReadingSubservice.GetResourceIdByMonitoringId(updateResourceFMSContract.MonitoringId!.ToString());

            // No matching resource yields NoResourceWithMonitoringId without touching any status.
            if (resourceIds.All.Count == 0)
            {
                result.FMSResultEnum = ResourceUpdateResultEnum.NoResourceWithMonitoringId;
                return result;
            }

            // The calls are awaited one after another, so if one throws, the resources before it
            // keep their new status and the rest are not changed.
            foreach (var resourceId in resourceIds.All)
            {
                ChangeResourcesFMSContract changeResourcesFmsContract = new ChangeResourcesFMSContract
                {
                    FMSStatus = (FMSResourceStatusEnum)updateResourceFMSContract.FMS!,
                    ResourceId = resourceId,
                    Source = ResourceDataSourceEnum.Telemetry,
                    DateModified = updateResourceFMSContract.DateModified,
                };

                await resourceFMSSubservice.ChangeFMSStatus(changeResourcesFmsContract, false);
            }

            // Saved is reported once every per-resource call has finished without throwing. For
            // example, a monitoring id matching two resources gives two ChangeFMSStatus calls and
            // then Saved.
            result.FMSResultEnum = ResourceUpdateResultEnum.Saved;

            return result;
        }

        public async Task<BaseUpdateResourceGPSResponseContract> UpdateResourceGPS(BaseUpdateResourceGPSContract updateResourceGPSContract)
        {
            // The GPS subservice gets the nullable monitoring id and resolves the resource itself,
            // so any no-match outcome shows up only in the returned enum.
            var result = new BaseUpdateResourceGPSResponseContract(updateResourceGPSContract.MonitoringId.GetValueOrDefault())
            {
                GPSResultEnum = await resourceGPSPositionSubservice.ChangeGPSPosition(new ChangeGPSPositionContract
                {
                    DateModified = updateResourceGPSContract.DateModified,
                    Latitude = updateResourceGPSContract.Latitude,
                    Longitude = updateResourceGPSContract.Longitude,
                    MonitoringId = updateResourceGPSContract.MonitoringId,
                }, ResourceDataSourceEnum.Telemetry, false),
            };

            return result;
        }
    }
}
