/*
 * Defines a resource group template. It holds the same descriptive, contact, department, district,
 * radio and symbol fields as Resource, and reaches its members and devices through the
 * ResourceGroupTemplateMember and ResourceGroupTemplateDevice join entities. Unlike Resource, it
 * has no map position, no FMS status and no clone-ignore attributes. DepartmentId is JSON-ignored
 * here, whereas on Resource it is serialized.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace DomainModel.Entitites
{
  [Table("ResourceGroupTemplate")]
  public class ResourceGroupTemplate : AdministrativeEntityBase
                                     , IHasAdministrativeDepartmentStations<ResourceGroupTemplateAdministrativeDepartmentStation>
  {
    [Required]
    public string Name { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }

    [JsonIgnore]
    public Guid? ResourceTypeId { get; set; }

    [JsonIgnore]
    public ResourceType ResourceType { get; set; }

    public string Information { get; set; }

    public string Email { get; set; }

    public string LicensePlate { get; set; }

    public string Station { get; set; }

    [JsonIgnore]
    public Guid? DepartmentId { get; set; }

    public Guid? MultiMissionDepartmentId { get; set; }

    [JsonIgnore]
    public DepartmentStation Department { get; set; }

    [JsonIgnore]
    public Guid? DistrictId { get; set; }

    [JsonIgnore]
    public District District { get; set; }

    public bool IsActive { get; set; }

    public bool IsOwnResource { get; set; }

    public bool IsExternal { get; set; }

    public string Phone { get; set; }

    public string Mobile { get; set; }

    public string RadioCall { get; set; }

    [JsonIgnore]
    public Guid? RadioChannelId { get; set; }

    [JsonIgnore]
    public RadioChannel RadioChannel { get; set; }

    public string SymbolBrush { get; set; }

    [JsonIgnore]
    public Guid? SymbolId { get; set; }

    [JsonIgnore]
    public Symbol Symbol { get; set; }

    public string SymbolLabel { get; set; }

    /// <summary>
    /// Each member row links one resource to this template and carries its own
    /// IsGroupLeadingResource flag.
    /// </summary>
    [JsonIgnore]
    public IList<ResourceGroupTemplateMember> ResourceGroupTemplateMembers { get; set; }

    [JsonIgnore]
    public IList<ResourceGroupTemplateDevice> ResourceGroupTemplateDevices { get; set; }

    /// <summary>
    /// Despite the singular name, this holds every mission resource that refers to this template.
    /// </summary>
    [JsonIgnore]
    public IList<MissionResource> MissionResource { get; set; }

    public List<ResourceGroupTemplateAdministrativeDepartmentStation> AdministrativeDepartmentStations { get; set; }
  }
}
