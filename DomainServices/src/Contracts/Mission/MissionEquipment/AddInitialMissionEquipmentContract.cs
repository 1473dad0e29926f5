using Interfaces.CommonServices;

namespace Contracts.Mission.MissionEquipment;

using System;
using System.Collections.Generic;
using Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Common;
using Enums;

/// <summary>
/// Initial equipment for a mission; the equipment is resolved even if it does not exist yet.
/// </summary>
public class AddInitialMissionEquipmentContract : IResolveNoneExistsDependenciesContract
{
    public Guid Id { get; set; }

    /// <summary>
    /// Marked so that a missing equipment reference is resolved as a SpecialEquipment dependency.
    /// </summary>
    [ResolveIfNotExists(ResolveTypeEnum.SpecialEquipment)]
    public Guid? EquipmentId { get; set; }
    /// <summary>
    /// Each tuple holds two Guids and a flag, one per equipment resource entry.
    /// </summary>
    public List<Tuple<Guid, Guid, bool>> MissionEquipmentResources { get; set; }    
    public decimal Supplied { get; set; }
    public decimal Requested { get; set; }
    public Guid MissionId { get; set; }
}
