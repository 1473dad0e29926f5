/*
 * Gathers the lookup lists and settings a mission resource form needs: resource types, radio
 * channels, status lists, sectors and stagings, resources, devices, group templates, districts,
 * service types, personnel and their functions, plus write permission. FMSStatuses,
 * MissionStatuses, WorkingStatuses, Sectors and Stagings have internal setters, so only code in
 * the same assembly can fill them.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourceFormContract
{
    public List<ResourceTypeContract> ResourceTypes { get; set; }
    public List<GetCompactRadioChannelContract> RadioChannels { get; set; }
    public List<EnumImageContract<FMSResourceStatusEnum>> FMSStatuses { get; internal set; }
    public List<ResourceMissionStatusResourceContract> MissionStatuses { get; internal set; }
    public List<ResourceWorkingStatusResourceContract> WorkingStatuses { get; internal set; }
    public List<ResourceOrganogramAreaContract> Sectors { get; internal set; }
    public List<ResourceOrganogramAreaContract> Stagings { get; internal set; }
    public List<ResourceMainDataContract> Resources { get; set; }
    public List<CommunicationDeviceContract> CommunicationDevices { get; set; }
    public List<ResourceGroupTemplateMainDataContract> GroupTemplates { get; set; }
    public List<BaseEntityContract> Districts { get; set; }
    public List<EnumContract<ResourceServicesEnum>> ServiceTypes { get; set; }
    public bool CanWrite { get; set; }
    public List<PersonnelDataContract> Personnel { get; set; }
    public List<EnumContract<PersonnelFunctionEnum>> PersonnelFunctions { get; set; }
    public bool ShowOnlyOwnDepartmentResourcesSetting { get;  set; }
    /// <summary>
    /// Typed as object, so any shape can be passed and a reader must know the concrete type to use
    /// it.
    /// </summary>
    public object PreSelectedValues { get; set; }
    /// <summary>
    /// Defaults to null rather than an empty list.
    /// </summary>
    public List<AwareMappingContract> AwareMappings { get; set; } = null;
}
