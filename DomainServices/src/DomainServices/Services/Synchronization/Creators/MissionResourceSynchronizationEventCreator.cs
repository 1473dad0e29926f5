/*
 * Builds the mission-resource synchronization events for one mission. CreateEvents loads the
 * mission's resources together with their base resource, devices, personnel and grouping resource,
 * optionally keeps only those modified since a given time, and turns each one into an add event,
 * an edit event, or an add event followed by a delete event. Three private builders map a
 * MissionResource into the contract each event type carries. The add and edit builders share the
 * same location, personnel, device and crew-size mapping, while the delete builder carries only
 * the deletion time.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Resources;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Creators
{
    public class MissionResourceSynchronizationEventCreator : ISynchronizationMissionEventCreator
    {
        /// <summary>
        /// Source of the mission resources; CreateEvents queries it by mission id and eagerly
        /// includes the related data that both builders read.
        /// </summary>
        private readonly IRepository<MissionResource> missionResourcesRepository;
        private readonly IRepository<MissionResourceMarkerHistory> missionResourceMarkerHistoryRepository;

        /// <summary>
        /// Constant 4 reported through ISynchronizationMissionEventCreator; nothing in this class
        /// reads it.
        /// </summary>
        public int Order => 4;

        public MissionResourceSynchronizationEventCreator(
            IRepository<ResourceDevice> resourceDeviceRepository,
            IRepository<MissionResource> missionResourcesRepository,
            IRepository<MissionResourceMarkerHistory> missionResourceMarkerHistoryRepository)
        {
            this.missionResourcesRepository = missionResourcesRepository;
            this.missionResourceMarkerHistoryRepository = missionResourceMarkerHistoryRepository;
        }

        /// <summary>
        /// Returns the events in the order they are added, one or two per loaded resource. With
        /// dateFrom null every resource of the mission is included. Otherwise only resources with
        /// DateModified at or after dateFrom are included.
        /// </summary>
        public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
        {
            // The includes load everything the builders dereference: Resource with both device
            // collections, personnel, the grouping resource and the mission-level devices.
            // AsQueryable keeps the static type IQueryable so the optional Where below can be
            // reassigned to the same variable.
            var missionResources = missionResourcesRepository.GetMany(a => a.MissionId == missionId)
                .Include(a => a.Resource).ThenInclude(a => a.ResourceDevices)
                .Include(a => a.Resource).ThenInclude(a => a.SingleMissionResourceDevices)
                .Include(a => a.MissionResourcePersonnel)
                .Include(a => a.GroupingMissionResource)
                .Include(a => a.MissionResourceDevices)
                .AsQueryable();

            var events = new List<BaseMissionSynchronizationEvent>();

            // Inclusive bound: a resource modified exactly at dateFrom is still picked up.
            if (dateFrom.HasValue) missionResources = missionResources.Where(a => a.DateModified >= dateFrom.Value);

            // Ordering by !IsGroupingResource sorts false before true, so grouping resources come
            // first. They then precede resources that point at them through
            // GroupingMissionResourceId. Within each group, older modifications come first.
            foreach (var item in (await missionResources.OrderBy(a => !a.IsGroupingResource).ThenBy(a => a.DateModified).ToListAsync()))
            {
                if (!item.DeleteDate.HasValue)
                {
                    // Chooses add or edit by creation time. For example, with dateFrom at 10:00, a
                    // resource created at 10:30 yields an add event, while one created at 09:00
                    // and modified at 11:00 yields an edit event. The comparison is strict, so a
                    // resource created exactly at dateFrom gets an edit event.
                    if (!dateFrom.HasValue || item.DateCreated > dateFrom)
                    {
                        events.Add(await PrepareCreatedMissionResourceEvent(item, missionId, forExport));
                    }
                    else
                    {
                        events.Add(PrepareEditedMissionResourceEvent(item, missionId, forExport));
                    }
                }
                else
                {
                    // A deleted resource is sent as a full add followed by a delete, regardless of
                    // dateFrom. The add event describes the resource first, and the delete event
                    // that follows carries its DeleteDate.
                    events.Add(await PrepareCreatedMissionResourceEvent(item, missionId, forExport));
                    events.Add(PrepareDeletedMissionResourceEvent(item, missionId));
                }
            }

            return events;
        }

        /// <summary>
        /// Maps the mission resource into an AddResourceInputContract and wraps it with creation
        /// and deletion metadata for both the mission resource and its base resource. The result is
        /// a Mission_Resource_Add event keyed by the mission resource id and its site.
        /// </summary>
        private async Task<BaseMissionSynchronizationEvent> PrepareCreatedMissionResourceEvent(MissionResource missionResource, Guid missionId, bool forExport)
        {
            // The current map location is taken from the base Resource, not from the mission
            // resource. The target location below comes from the mission resource instead.
            var location = new LocationContract
            {
                MapAddress = missionResource.Resource.MapAddress,
                MapLatitude = missionResource.Resource.MapLatitude,
                MapLongitude = missionResource.Resource.MapLongitude
            };

            // Each personnel entry carries its extended properties, with property id, name and
            // possible values read from the linked Property and the value from the entry itself.
            var personnelContracts = missionResource.MissionResourcePersonnel
                .Select(a => new MissionResourcePersonnelContract
                {
                    ExtendedProperties = a.ExtendedProperties.Select(p => new global::Contracts.Administration.ExtendedProperties.EntityExtendedPropertyContract
                    {
                        PropertyId = p.Property.Id, 
                        Name = p.Property.Name, 
                        PossibleValues = p.Property.PossibleValues, 
                        Value = p.Value 
                    }).ToList(), 
                    Function = a.Function, 
                    Id = a.Id, 
                    PersonnelId = a.PersonnelId
                })
                .ToList();

            // The device list concatenates three sources in order: the base resource's devices,
            // its single-mission devices, and the devices attached to this mission resource.
            var devicesContracts = missionResource.Resource.ResourceDevices
                .Select(a => new MissionResourceDeviceContract
                {
                    MonitoringId = a.MonitoringId,
                    ResourceId = a.ResourceId,
                    Id = a.Id,
                    OPTA = a.OPTA
                })
                .ToList();
            devicesContracts.AddRange(missionResource.Resource.SingleMissionResourceDevices
                .Select(a => new MissionResourceDeviceContract
                {
                    MonitoringId = a.MonitoringId,
                    ResourceId = a.ResourceId,
                    Id = a.Id,
                    OPTA = a.OPTA
                }));

            // For mission-level devices, ResourceId is filled with the mission resource id rather
            // than a base resource id. A null MissionResourceDevices collection contributes no
            // entries.
            devicesContracts.AddRange(missionResource.MissionResourceDevices?.Select(x => new MissionResourceDeviceContract
            {
                MonitoringId = x.MonitoringId,
                ResourceId = x.MissionResourceId,
                Id = x.Id,
                OPTA = x.OPTA
            }) ?? Array.Empty<MissionResourceDeviceContract>());

            // Several fields appear only in the add contract: doctor flag, alarm date, target
            // position, assignment code, planned arrival, external timestamp and
            // organogram-leading and transport flags. The edit contract does not carry them. The
            // FMS data source is always External and duplicate names are always allowed.
            var missionResourceContract = new AddResourceInputContract
            {
                IsDoctorResource = missionResource.IsDoctorResource,
                AlarmDate = missionResource.AlarmDate,
                IsSingleMissionResource = missionResource.Resource.IsSingleMissionResource,
                TargetMapPositionDate = missionResource.TargetMapPositionDate,
                TargetLocation = new LocationContract(missionResource.TargetMapLatitude, missionResource.TargetMapLongitude, string.Empty),
                MissionAssignmentCode = missionResource.MissionAssignmentCode,
                PlannedArrivalTime = ResourceDateTimeHelper.GetPlannedArrivalDateTime(missionResource.PlannedArrivalTime),
                ExternalTimestamp = missionResource.ExternalTimestamp,
                IsOrganogramAreaLeadingResource = missionResource.IsOrganogramAreaLeadingResource,
                IsTransportResource = missionResource.IsTransportResource,
                DistrictId = missionResource.DistrictId,
                Email = missionResource.Email,
                FMSStatus = missionResource.InMissionFMSStatusEnum,
                Id = missionResource.Id,
                Information = missionResource.Information,
                IsGroupingResource = missionResource.IsGroupingResource,
                AllowDuplicatedName = true,
                IsGroupLeadingResource = missionResource.IsGroupLeadingResource,
                Location = location,
                MissionStatus = missionResource.ResourceMissionStatusEnum,
                Mobile = missionResource.Mobile,
                Name = missionResource.Name,
                OrganogramArea = missionResource.OrganogramAreaId,
                Phone = missionResource.Phone,
                RadioChannel = missionResource.RadioChannelId,
                RadioCall = missionResource.RadioCall,
                ResourceFMSDataSource = ResourceDataSourceEnum.External,
                ResourceGroupTemplateId = missionResource.ResourceGroupTemplateId,
                ResourceType = missionResource.Resource.ResourceTypeId,
                ServiceType = missionResource.Resource.ServiceType,
                Symbol = missionResource.SymbolId,
                WorkingStatus = missionResource.ResourceWorkingStatusEnum,
                Personnel = personnelContracts,
                Devices = devicesContracts,
                NominalResourceCrewSize = new ResourceCrewSizeContract
                {
                    GroupLeaderCount = missionResource.Resource.NominalGroupLeaderCount,
                    ResourceLeaderCount = missionResource.Resource.NominalResourceLeaderCount,
                    StaffCount = missionResource.Resource.NominalStaffCount,
                    SCBACount = missionResource.Resource.NominalScbaCount,
                },
                GroupingMissionResourceId = missionResource.GroupingMissionResourceId
            };

            // Actual crew size is attached only when at least one actual count is set; missing
            // counts become 0. For example, a staff count of 5 with the rest null gives group
            // leaders 0, staff 5, resource leaders 0, SCBA 0. When all four are null,
            // ResourceCrewSize is left unset.
            if (missionResource.ActualGroupLeaderCount.HasValue || missionResource.ActualStaffCount.HasValue || missionResource.ActualResourceLeaderCount.HasValue || missionResource.ActualScbaCount.HasValue)
            {
                missionResourceContract.ResourceCrewSize = new ActualResourceCrewSizeContract()
                {
                    GroupLeaderCount = missionResource.ActualGroupLeaderCount ?? 0,
                    StaffCount = missionResource.ActualStaffCount ?? 0,
                    ResourceLeaderCount = missionResource.ActualResourceLeaderCount ?? 0,
                    SCBACount = missionResource.ActualScbaCount ?? 0,
                };
            }

            // The mission resource entry carries its own DeleteDate, so a deleted resource's add
            // event already records when it was removed. The base resource entry always passes
            // null for it.
            var synchronizationContract = new AddMissionResourceSynchronizationContract
            {
                ResourceContract = missionResourceContract,
                MissionResource = new BaseSynchronizationDependentItemCreateContract(missionResource.Id, missionResource.DateCreated, missionResource.DeleteDate),
                Resource = new BaseSynchronizationDependentItemCreateContract(missionResource.Resource.Id, missionResource.Resource.DateCreated, null)
            };

            // The modification time stamps the whole add contract.
            var contract = new BaseSynchronizationCreateContract<AddMissionResourceSynchronizationContract>(synchronizationContract, missionResource.DateModified);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Resource_Add, SynchronizationEventCategory.Mission, missionId, contract, missionResource.Id, missionResource.SiteId);
        }

        /// <summary>
        /// Builds the same personnel, device, location and crew-size data as the add builder, but
        /// into an EditResourceInputContract. That contract is wrapped in an update contract
        /// stamped with DateModified and emitted as a Mission_Resource_Edit event.
        /// </summary>
        private static BaseMissionSynchronizationEvent PrepareEditedMissionResourceEvent(MissionResource missionResource, Guid missionId, bool forExport)
        {
            var location = new LocationContract
            {
                MapAddress = missionResource.Resource.MapAddress,
                MapLatitude = missionResource.Resource.MapLatitude,
                MapLongitude = missionResource.Resource.MapLongitude
            };

            var personnelContracts = missionResource.MissionResourcePersonnel.Select(a => new MissionResourcePersonnelContract
            {
                ExtendedProperties = a.ExtendedProperties.Select(p => new global::Contracts.Administration.ExtendedProperties.EntityExtendedPropertyContract
                {
                    PropertyId = p.Property.Id,
                    Name = p.Property.Name,
                    PossibleValues = p.Property.PossibleValues,
                    Value = p.Value
                }).ToList(),
                Function = a.Function,
                Id = a.Id,
                PersonnelId = a.PersonnelId
            }).ToList();

            List<MissionResourceDeviceContract> devicesContracts = missionResource.Resource.ResourceDevices
                .Select(a => new MissionResourceDeviceContract
                {
                    MonitoringId = a.MonitoringId,
                    ResourceId = a.ResourceId,
                    Id = a.Id,
                    OPTA = a.OPTA
                })
                .ToList();
            devicesContracts.AddRange(missionResource.Resource.SingleMissionResourceDevices
                .Select(a => new MissionResourceDeviceContract
                {
                    MonitoringId = a.MonitoringId,
                    ResourceId = a.ResourceId,
                    Id = a.Id,
                    OPTA = a.OPTA
                }));

            // Mission-level devices again report the mission resource id as their ResourceId,
            // matching the add builder.
            devicesContracts.AddRange(missionResource.MissionResourceDevices
                .Select(a => new MissionResourceDeviceContract
                {
                    MonitoringId = a.MonitoringId,
                    ResourceId = a.MissionResourceId,
                    Id = a.Id,
                    OPTA = a.OPTA
                }));

            var contract = new EditResourceInputContract
            {
                DistrictId = missionResource.DistrictId,
                Email = missionResource.Email,
                FMSStatus = missionResource.InMissionFMSStatusEnum,
                Id = missionResource.Id,
                Information = missionResource.Information,
                IsGroupingResource = missionResource.IsGroupingResource,
                AllowDuplicatedName = true,
                IsGroupLeadingResource = missionResource.IsGroupLeadingResource,
                Location = location,
                MissionStatus = missionResource.ResourceMissionStatusEnum,
                Mobile = missionResource.Mobile,
                Name = missionResource.Name,
                OrganogramArea = missionResource.OrganogramAreaId,
                Phone = missionResource.Phone,
                RadioChannel = missionResource.RadioChannelId,
                RadioCall = missionResource.RadioCall,
                ResourceFMSDataSource = ResourceDataSourceEnum.External,
                ResourceGroupTemplateId = missionResource.ResourceGroupTemplateId,
                ResourceType = missionResource.Resource.ResourceTypeId,
                ServiceType = missionResource.Resource.ServiceType,
                Symbol = missionResource.SymbolId,
                WorkingStatus = missionResource.ResourceWorkingStatusEnum,
                Personnel = personnelContracts,
                Devices = devicesContracts,
                NominalResourceCrewSize = new ResourceCrewSizeContract
                {
                    GroupLeaderCount = missionResource.Resource.NominalGroupLeaderCount,
                    ResourceLeaderCount = missionResource.Resource.NominalResourceLeaderCount,
                    StaffCount = missionResource.Resource.NominalStaffCount,
                    SCBACount = missionResource.Resource.NominalScbaCount,
                },
                GroupingMissionResourceId = missionResource.GroupingMissionResourceId
            };

            // Same rule as in the add builder: the actual crew size is set only if any actual
            // count has a value, and absent counts become 0.
            if (missionResource.ActualGroupLeaderCount.HasValue || missionResource.ActualStaffCount.HasValue || missionResource.ActualResourceLeaderCount.HasValue || missionResource.ActualScbaCount.HasValue)
            {
                contract.ResourceCrewSize = new ActualResourceCrewSizeContract()
                {
                    GroupLeaderCount = missionResource.ActualGroupLeaderCount ?? 0,
                    StaffCount = missionResource.ActualStaffCount ?? 0,
                    ResourceLeaderCount = missionResource.ActualResourceLeaderCount ?? 0,
                    SCBACount = missionResource.ActualScbaCount ?? 0,
                };
            }

            var synchronizationContract = new BaseSynchronizationUpdateContract<EditResourceInputContract>(contract, missionResource.DateModified);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Resource_Edit, SynchronizationEventCategory.Mission, missionId, synchronizationContract, missionResource.Id, missionResource.SiteId);
        }

        /// <summary>
        /// Precondition: DeleteDate must have a value. CreateEvents calls this only in the branch
        /// where DeleteDate.HasValue is true, and always right after the add event for the same
        /// resource.
        /// </summary>
        private static BaseMissionSynchronizationEvent PrepareDeletedMissionResourceEvent(MissionResource missionResource, Guid missionId)
        {
            var contract = new BaseSynchronizationDeleteContract(missionResource.DeleteDate!.Value);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Resource_Delete, SynchronizationEventCategory.Mission, missionId, contract, missionResource.Id, missionResource.SiteId);
        }
    }
}
