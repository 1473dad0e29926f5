/*
 * Carries one mission resource as a flat read model for display, filled from a GetResourceDto plus
 * telemetry that the caller supplies separately. The mapping constructor copies most values
 * straight across. It derives the display values: radio text, area label, status icons and a
 * favourite icon. The parameterless constructor leaves every property at its default, including
 * the two get-only icon properties.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.Mission.Resources.Streams;
using DomainServices.Dto.Mission.Resources;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceContract
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Radio { get; set; }

    public string OrganogramAreaName { get; set; }

    /// <summary>
    /// The mapping constructor never assigns this; it joins the abbreviation into
    /// OrganogramAreaName instead.
    /// </summary>
    public string OrganogramAreaAbbreviation { get; set; }

    public DateTime? LatestCommunicationDateWithDevice { get; set; }

    public string LatestResourceDeviceMonitoringId { get; set; }

    public Guid? AreaId { get; set; }

    public DateTime Date { get; set; }

    public FMSResourceStatusResourceContract FMS { get; set; }

    public DateTime? FMSStatusDate { get; set; }

    /// <summary>
    /// Get-only, so only a constructor can set it; after the parameterless constructor it stays
    /// null.
    /// </summary>
    public string WorkingStatusIcon { get; }

    /// <summary>
    /// Get-only like WorkingStatusIcon, and also null whenever the DTO carries no health status.
    /// </summary>
    public string HealthStatusIcon { get; }

    public string FavouriteIcon { get; set; }

    public bool IsOrganogramLeadingResource { get; set; }

    public ResourceMissionStatusResourceContract MissionStatus { get; set; }

    public ResourceWorkingStatusResourceContract WorkingStatus { get; set; }

    public string Victims { get; set; }

    public bool IsGroupingResource { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }

    public ResourceStaffContract Staff { get; set; }

    public Guid ResourceId { get; set; }

    public bool IsExternal { get; set; }

    public ResourceStreamBasicContract StreamBasicInformation { get; set; }

    public bool IsSSR { get; set; }

    public string TelemetryId { get; set; }

    public ResourceTelemetryContract Telemetry { get; set; }

    public DateTime? PlannedArrivalDateTime { get; set; }

    public Guid? MissionId { get; set; }

    public int? MissionYearId { get; set; }

    public string MissionDispatchNumber { get; set; }

    public DateTime MissionStartDate { get; set; }

    public bool IsParentMission { get; set; }

    /// <summary>
    /// The map values and MapAddress are not filled by the mapping constructor, so the caller must
    /// set them afterwards.
    /// </summary>
    public double? MapLongitude { get; set; }

    public double? MapLatitude { get; set; }

    public string MapAddress { get; set; }
    public GetResourceContract() { }

    /// <summary>
    /// Dereferences resourceDto throughout, so it must not be null; telemetry may be null and is
    /// stored as given.
    /// </summary>
    public GetResourceContract(GetResourceDto resourceDto, ResourceTelemetryContract telemetry)
    {
        Id = resourceDto.Id;
        Name = resourceDto.Name;
        // Builds the radio text by joining call and channel with "/" through FormatCompoundText.
        Radio = FormatCompoundText.Format("/", true, resourceDto.RadioCall, resourceDto.RadioChannel);
        // FMS is left null rather than given a default status when the DTO has no FMS value.
        FMS = resourceDto.FMSStatusEnum.HasValue ? new FMSResourceStatusResourceContract(resourceDto.FMSStatusEnum.Value) : null;
        FMSStatusDate = resourceDto.FMSStatusDate;
        WorkingStatusIcon = EnumHelper.GetClassImage(resourceDto.ResourceWorkingStatus);
        HealthStatusIcon = resourceDto.ResourceHealthStatus.HasValue ? EnumHelper.GetClassImage(resourceDto.ResourceHealthStatus.Value) : null;
        Date = resourceDto.Date;
        // Yields the combined area label from abbreviation and name, joined with ": ".
        OrganogramAreaName = FormatCompoundText.Format(": ", false, resourceDto.OrganogramAreaAbbreviation, resourceDto.OrganogramAreaName);
        AreaId = resourceDto.AreaId;

        LatestCommunicationDateWithDevice = resourceDto.LatestCommunicationDateWithDevice;
        LatestResourceDeviceMonitoringId = resourceDto.LatestResourceDeviceMonitoringId;
        // Only the organogram's leading resource gets the star icon; every other resource gets an
        // empty string, not null.
        FavouriteIcon = resourceDto.IsOrganogramLeadingResource ? "icon-Star" : String.Empty;

        MissionStatus = new ResourceMissionStatusResourceContract(resourceDto.ResourceMissionStatus);
        WorkingStatus =  new ResourceWorkingStatusResourceContract(resourceDto.ResourceWorkingStatus);

        IsOrganogramLeadingResource = resourceDto.IsOrganogramLeadingResource;
        Victims = resourceDto.Victims;
        IsGroupingResource = resourceDto.IsGroupingResource;
        ServiceType = resourceDto.ServiceType;
        ResourceId = resourceDto.ResourceId;
        IsExternal = resourceDto.IsExternal;
        // Wraps the stream flags in a new contract and stamps it with the resource's own
        // ResourceId. The result is null when the DTO has no stream information.
        StreamBasicInformation = resourceDto.StreamBasicInformation != null ? new ResourceStreamBasicContract
        {
            IsSSR = resourceDto.StreamBasicInformation.IsSSR,
            IsStarted = resourceDto.StreamBasicInformation.IsStarted,
            HasAnyStreamUrl =  resourceDto.StreamBasicInformation.HasAnyStreamUrl,
            ResourceId = resourceDto.ResourceId
        } : null;
        IsSSR = resourceDto.IsSSR;
        TelemetryId = resourceDto.TelemetryId;
        Telemetry = telemetry;
        PlannedArrivalDateTime = resourceDto.PlannedArrivalDateTime;
        MissionId = resourceDto.MissionId;
        MissionYearId = resourceDto.MissionYearId;
        MissionDispatchNumber = resourceDto.MissionDispatchNumber;
        MissionStartDate = resourceDto.MissionStartDate;
        IsParentMission = resourceDto.IsParentMission;
    }
}
