/*
 * Abstract base for telemetry notifications. Each concrete subclass fixes MapMarkerType, while
 * mission, site, map-type scope and the telemetry payload are shared settable properties. Here
 * AppliesToAllMapTypes defaults to false.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using MediatR;

namespace DomainServices.Notifications;

public abstract class TelemetryDataUpdated : INotification
    {
        public abstract MapMarkerTypeEnum MapMarkerType { get; }
        
        public Guid MissionId { get; set; }
        
        public Guid SiteId { get; set; }
        
        public bool AppliesToAllMapTypes { get; set; }
        
        public TelemetryContract Telemetry { get; set; }  
    }
