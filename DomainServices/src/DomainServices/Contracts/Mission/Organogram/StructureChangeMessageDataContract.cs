/*
 * Holds the data needed to compose a structure-change message. This covers the mission, a
 * radio-role flag, the source, destination and item names, the receivers and the change mode as an
 * enum contract.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Organogram;

public class StructureChangeMessageDataContract
{
    public Guid? MissionId { get; set; }
    public bool? IsRadioRole { get; set; }
    public string SourceName { get; set; }
    public string DestinationName { get; set; }
    public string Name { get; set; }
    public IEnumerable<StructureChangeMessageReceiverContract> Receivers { get; set; }
    public EnumContract<OrganogramStructureChangeModeEnum> Mode { get; set; }
}
