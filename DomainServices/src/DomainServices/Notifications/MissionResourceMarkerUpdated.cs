/*
 * MediatR notification carrying the full display state of a resource on a mission map. This covers
 * identity, symbol, name and radio call, current and target position, status values, crew counts,
 * organogram area, grouping flags, stream and telemetry data, department links, service type and
 * links.
 */
using System;
using Common.Enums.EntityEnums;
using Common.JsonExt;
using DomainServices.Contracts.Mission.Resources.Streams;
using DomainServices.Contracts.MapObjects.Resources;
using MediatR;
using Newtonsoft.Json;

namespace DomainServices.Notifications
{
    public class MissionResourceMarkerUpdated : INotification
    {
        /// <summary>
        /// Carries both the resource id and the mission resource id as separate values.
        /// </summary>
        public Guid ResourceId { get; set; }
        public Guid MissionResourceId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid? SymbolId { get; set; }

        public string Name { get; set; }
        public string RadioCall { get; set; }

        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public DateTime? MapPositionDate { get; set; }
        public double MarkerRotationAngle { get; set; }

        /// <summary>
        /// FMS status is nullable, so "no status" is distinct from every enum value.
        /// </summary>
        public FMSResourceStatusEnum? FMSStatusEnum { get; set; }

        public int ActualResourceLeaderCount { get; set; }
        public int ActualGroupLeaderCount { get; set; }
        public int ActualStaffCount { get; set; }
        public int ActualScbaCount { get; set; }
        public string SymbolLabel { get; set; }
        public string SymbolBrush { get; set; }

        public Guid SiteId { get; set; }
        /// <summary>
        /// Target coordinates are nullable while the current ones are not, so a missing target is
        /// null rather than 0,0.
        /// </summary>
        public double? TargetMapLongitude { get; set; }
        public double? TargetMapLatitude { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }

        public bool IsGroupingResource { get; set; }
        public bool HasParentResource { get; set; }

        public ResourceStreamBasicContract StreamBasicInformation { get; set; }
        public ResourceTelemetryContract Telemetry { get; set; }

        public Guid? MapId { get; set; }

        public Guid? MissionDepartmentStationId { get; set; }

        public Guid? ResourceDepartmentId { get; set; }

        public ResourceServicesEnum ServiceType { get; set; }
        /// <summary>
        /// MapPositionSource defaults to External and AppliesToAllMapTypes to true unless a sender
        /// overrides them.
        /// </summary>
        public ResourceDataSourceEnum? MapPositionSource { get; set; } = ResourceDataSourceEnum.External;
        public bool AppliesToAllMapTypes { get; set; } = true;

        /// <summary>
        /// Links goes through JsonStringForceConverter.
        /// </summary>
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string Links { get; set; }
        
        
    }
}
