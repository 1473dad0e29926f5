/*
 * Outcomes of a resource update, each with a readable text given through DescriptionAttribute.
 */
using System.ComponentModel;

namespace DomainModel.Enums;

public enum ResourceUpdateResultEnum
{
  [Description("Unknown")]
  Unknown = 0,

  [Description("Saved")]
  Saved = 1,

  [Description("Position is uncertainty")]
  PositionUncertainty,

  [Description("Time of position is older")]
  TimeOfPositionIsOlder,

  [Description("No MonitoringId value in message")]
  NoMonitoringIdValue,

  [Description("No ResourceId value in message")]
  NoResourceIdValue,

  [Description("Save to database not allowed")]
  SaveToDatabaseNotAllowed,

  [Description("No resources with MonitoringId")]
  NoResourceWithMonitoringId,

  [Description("No devices updated")]
  NoDevicesUpdated,

  [Description("Failed")]
  Failed,

  [Description("Resource device position not found")]
  ResourceDevicePositionNotFound,

  [Description("Resource with ResourceId does not exist")]
  ResourceIdNotExists,

  [Description("Resource and MonitoringId mismatch")]
  ResourceAndMonitoringMissmatch,
}
