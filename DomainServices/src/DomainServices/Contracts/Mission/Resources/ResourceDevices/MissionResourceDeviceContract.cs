/*
 * Carries one resource device for mission use: the base device fields plus an optional connection
 * type. When built from values, Id is set to the device id.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;

namespace DomainServices.Contracts.Mission.Resources.ResourceDevices;

public class MissionResourceDeviceContract : ResourceDeviceContract {
    public ResourceDeviceConnectionType? ConnectionType { get; set; }

    public MissionResourceDeviceContract(Guid deviceId, string monitoringId, string opta, Guid? resourceId) : base(deviceId, monitoringId, opta, resourceId) {
        Id = deviceId;
    }

    public MissionResourceDeviceContract(){}
}
