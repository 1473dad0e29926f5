/*
 * Describes one device attached to a resource, built either from loose values or from a
 * ResourceDevice or MissionResourceDevice entity. The two entity constructors always set
 * ConnectionType to ResourceId. The value-based constructors leave it null unless the
 * five-argument form is used. No constructor sets Description or MissionResourceId.
 */
using Common.Enums.EntityEnums;

using DomainModel.Entitites;

using DomainServices.Contracts.Mission.Resources.ResourceDevices;

namespace DomainServices.Contracts.Administration.Resources.ResourceDevices
{
    public class ResourceDeviceContract : IResourceDevice
    {
        public string MonitoringId { get; set; }
        public Guid? ResourceId { get; set; }
        public Guid? MissionResourceId { get; set; }
        public string OPTA { get; set; }
        public Guid? Id { get; set; }
        public string Description { get; set; }
        public ResourceDeviceConnectionType? ConnectionType { get; set; }

        /// <summary>
        /// Runs the four-argument constructor first, then adds the connection type on top of what
        /// it set.
        /// </summary>
        public ResourceDeviceContract(Guid deviceId, string monitoringId, string opta, Guid? resourceId, ResourceDeviceConnectionType? connectionType) : this(deviceId, monitoringId, opta, resourceId)
        {
            ConnectionType = connectionType;
        }

        public ResourceDeviceContract(Guid deviceId, string monitoringId, string opta, Guid? resourceId)
        {
            MonitoringId = monitoringId;
            ResourceId = resourceId;
            OPTA = opta;
            Id = deviceId;
        }
        /// <summary>
        /// Leaves every property null for callers that fill the object through its setters, as the
        /// group form's FillFromEntity does with an object initializer.
        /// </summary>
        public ResourceDeviceContract()
        {
        }

        public ResourceDeviceContract(MissionResourceDevice device)
        {
            Id = device.Id;
            MonitoringId = device.MonitoringId;
            OPTA = device.OPTA;
            // The mission resource id lands in ResourceId, while the MissionResourceId property
            // itself stays null.
            ResourceId = device.MissionResourceId;
            ConnectionType = ResourceDeviceConnectionType.ResourceId;
        }

        public ResourceDeviceContract(ResourceDevice device)
        {
            Id = device.Id;
            MonitoringId = device.MonitoringId;
            OPTA = device.OPTA;
            // ResourceId takes the owning resource's id, not the device's own.
            ResourceId = device.ResourceId;
            ConnectionType = ResourceDeviceConnectionType.ResourceId;
        }
    }
}
