/*
 * Department entry in mission map layers, holding its id and name.
 */
using System;

namespace DomainServices.Contracts.Maps.MissionMapLayers;

public class MissionMapDepartmentContract
{
    public Guid DepartmentId { get; set; }
    public string DepartmentName { get; set; }
}
