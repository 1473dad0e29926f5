using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using BraneMex.CXMobile.Services.CXDatabase.Enums;

namespace BraneMex.CXMobile.Services.Models
{
    /// <summary>
    /// A unit that's dispatched on a mission
    /// </summary>
    [Table("Resource")]
    public class Resource : SitedEntity
    {
        /// <summary>
        /// Status of FMS surveillance mode. Used by CXM Mobile App, to determine if distress should be recorded.
        /// </summary>
        public DateTime? FMSStatusDate { get; set; }

        /// <summary>
        /// Not expected to be used.
        /// </summary>
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// Name of the resource
        /// </summary>
        [Required]
        public string? Name { get; set; }

        /// <summary>
        /// Abbreviation of the resource
        /// </summary>
        [MaxLength(450)]
        public string? Abbreviation { get; set; }

        /// <summary>
        /// Stored as the enum's int value. Renumbering ResourceServicesEnum would change the
        /// meaning of existing rows.
        /// </summary>
        public ResourceServicesEnum ServiceType { get; set; }

        /// <summary>
        /// Type of the resource, shows also in the map as symbol
        /// </summary>
        [JsonIgnore]
        public Guid? ResourceTypeId { get; set; }

        /// <summary>
        /// Type of the resource, shows also in the map as symbol
        /// </summary>
        [JsonIgnore]
        public ResourceType? ResourceType { get; set; }

        /// <summary>
        /// Not actively used anymore (as of November 2019). 
        /// "More info" field in resource configuration.
        /// </summary>
        public string? Information { get; set; }

        /// <summary>
        /// Email address of the resource
        /// </summary>
        public string? Email { get; set; }

        /// <summary>
        /// License plate ("Kennzeichen") of the resource
        /// </summary>
        public string? LicensePlate { get; set; }

        /// <summary>
        /// Not actively used anymore (as of November 2019). 
        /// Likely to be removed from CXM version 2. 
        /// "Station" field in configuration.
        /// </summary>
        public string? Station { get; set; }

        /// <summary>
        /// Fire department the resource belongs to. Not to be confused with MultiMissionDepartment.
        /// </summary>
        [JsonIgnore]
        public Guid? DepartmentId { get; set; }

        /// <summary>
        /// Fire department the resource provides its services to. Not to be confused with Department.
        /// </summary>
        public Guid? MultiMissionDepartmentId { get; set; }

        /// <summary>
        /// Fire department the resource belongs to. Not to be confused with MultiMissionDepartment.
        /// </summary>
        [JsonIgnore]
        public DepartmentStation? Department { get; set; }

        /// <summary>
        /// Not actively used. Like MultiMissionDepartment.
        /// </summary>
        [JsonIgnore]
        public Guid? DistrictId { get; set; }

        /// <summary>
        /// If the resource is only used in one mission. Should allow saving the resource without
        /// also having to define a mission for the resource directly
        /// </summary>
        public bool IsSingleMissionResource { get; set; }

        /// <summary>
        /// To hide resource when configuring a "Resource based mission", along with the name.
        /// This is irrelevant in most scenarios, since the user will likely want to archive
        /// the resource instead, which hides it from the list of resources.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Returns the position of the resource in the map. Property to be administered
        /// by the backend, depending on resource tracking mode (mission vs. dispatching).
        /// </summary>
        public double? MapLongitude { get; private set; }

        /// <summary>
        /// Returns the position of the resource in the map. Property to be administered
        /// by the backend, depending on resource tracking mode (mission vs. dispatching).
        /// </summary>
        public double? MapLatitude { get; private set; }

        /// <summary>
        /// Returns the position of the resource in the map. Property to be administered
        /// by the backend, depending on resource tracking mode (mission vs. dispatching).
        /// </summary>
        public string? MapAddress { get; private set; }

        /// <summary>
        /// No setter is exposed and no method in this class assigns the map fields, so the map
        /// position, address and date only change through EF Core materialisation.
        /// </summary>
        public DateTime? MapPositionDate { get; private set; }

        /// <summary>
        /// Used to calculate also the status of the resource. Sets the required minimum amount of
        /// group leaders that need to be (accounted for) for the resource to be ready. If additional
        /// resources in the mission share the same service type as YOUR RESOURCE, the required 
        /// amount still applies to them individually. I.e. there is no such thing as a cumulative
        /// requirement, all resources have the same requirement.
        /// </summary>
        public int NominalGroupLeaderCount { get; set; }

        /// <summary>
        /// Used to calculate also the status of the resource. Sets the required minimum amount of
        /// staff that need to be (accounted for) for the resource to be ready. If additional
        /// resources in the mission share the same service type as YOUR RESOURCE, the required 
        /// amount still applies to them individually. I.e. there is no such thing as a cumulative
        /// requirement, all resources have the same requirement.
        /// </summary>
        public int NominalStaffCount { get; set; }

        /// <summary>
        /// Used to calculate also the status of the resource. Sets the required minimum amount of
        /// resource leaders that need to be (accounted for) for the resource to be ready. If 
        /// additional resources in the mission share the same service type as YOUR RESOURCE, the 
        /// required amount still applies to them individually. I.e. there is no such thing as a 
        /// cumulative requirement, all resources have the same requirement.
        /// </summary>
        public int NominalResourceLeaderCount { get; set; }

        /// <summary>
        /// Used to calculate also the status of the resource. Sets the required minimum amount of
        /// SCBA users that need to be (accounted for) for the resource to be ready. If 
        /// additional resources in the mission share the same service type as YOUR RESOURCE, the 
        /// required amount still applies to them individually. I.e. there is no such thing as a 
        /// cumulative requirement, all resources have the same requirement.
        /// </summary>
        public int NominalScbaCount { get; set; }

        /// <summary>
        /// UI-related information for standard configuration symbolbrush. Not actively used anymore.
        /// </summary>
        public string? SymbolBrush { get; set; }

        /// <summary>
        /// UI-related information for standard configuration symbol. Used to render symbol in the map.
        /// </summary>
        [JsonIgnore]
        public Guid? SymbolId { get; set; }

        /// <summary>
        /// Standard configuration symbol label. Used to render symbol in the map.
        /// </summary>
        public string? SymbolLabel { get; set; }

        /// <summary>
        /// If the resource is a grouping resource (which then should have ResourceType "Grouping Resource" and ServiceType "All").
        /// All resources that are subordinates of this resource have the same MissionId, but not a MissionResource (i.e. they are not
        /// directly included in the MissionResource table).
        /// </summary>
        public bool IsGroupingResource { get; set; }

        /// <summary>
        /// If the resource belongs to a grouping resource.
        /// </summary>
        [JsonIgnore]
        public Guid? GroupingResourceId { get; set; }

        /// <summary>
        /// If the resource belongs to a grouping resource.
        /// </summary>
        [JsonIgnore]
        public Resource? GroupingResource { get; set; }

        /// <summary>
        /// If the resource is higher in hierarchy than other resources. Created in order to allow for correct
        /// assignment of leader role to an instructor if the PAT, for e.g., was rejected. Should receive priority
        /// when choosing a leader.
        /// </summary>
        public bool IsGroupLeadingResource { get; set; }

        /// <summary>
        /// Flag that callers read. This class does not use it for anything itself.
        /// </summary>
        public bool IsTransportResource { get; set; }

        /// <summary>
        /// Indicates if it is rescue/captain/command resource.
        /// </summary>
        public bool IsDoctorResource { get; set; }

        /// <summary>
        /// Indicates if the resource's own vehicle. Used to calculate response time statistics, because such resources
        /// don't have a station described in e.g. ELS, and thus a distance between the mission target and the resource's
        /// station would be incorrect. Could also be applied for different purposes of measuring response times.
        /// </summary>
        public bool IsOwnResource { get; set; }

        /// <summary>
        /// Indicates if the resource can be found elsewhere outside of the standard resource management systems the control center
        /// has to administer. CX doesn't do much in particular, but some CX skins made use of this property for better distinction,
        /// e.g. to distinguish police resources from other resources. Also used for e.g. mountain rescue or medical transports,
        /// in which cases this property is needed to assist with calculation of e.g. route information or other kinds of sorting.
        /// </summary>
        public bool IsExternal { get; set; }

        /// <summary>
        /// Used to determine integrational name or ID for the resource. Never used directly by CX5 Core. Used in e.g.
        /// XML alarmdata skin.
        /// </summary>
        [StringLength(250)]
        public string? ExternalId { get; set; }

        /// <summary>
        /// Configuration property. Used in e.g. navigation (POIMessage skin), in which skins this property is sent to the
        /// device as part of the <hospital> object (as a part of poimsg element tree).
        /// </summary>
        public string? Phone { get; set; }

        /// <summary>
        /// Configuration property. Used in e.g. navigation (POIMessage skin), in which skins this property is sent to the
        /// device as part of the <hospital> object (as a part of poimsg element tree).
        /// </summary>
        public string? Mobile { get; set; }

        /// <summary>
        /// "Call sign" ("Rufzeichen").
        /// </summary>
        public string? RadioCall { get; set; }

        /// <summary>
        /// Configuration property.
        /// </summary>
        [JsonIgnore]
        public Guid? RadioChannelId { get; set; }

        /// <summary>
        /// POIMessage skins in particular are capable of receiving added or removed resources and adapt the mission/navigation
        /// accordingly in the device. This value is irrelevant to the server, the device is typically triggered to calculate
        /// the surveillance status automatically after the data is received.
        /// </summary>
        public bool? CreatedWithAPI { get; set; }

        /// <summary>
        /// External timestamp.
        /// </summary>
        public DateTime? ExternalTimestamp { get; set; }

        /// <summary>
        /// The name of the station, or the display-ready name, to add (i.e. remove special characters, format, etc.)
        /// to a resource's skin display (drop-in replacement for the Resource.Station property).
        /// Used by the POIMessage skin.
        /// </summary>
        public string? HomeStation { get; set; }

        /// <summary>
        /// Used for cliff response and SSRs.
        /// </summary>
        public bool? IsSSR { get; set; }


        /// <summary>
        /// Id that the Telemtry service uses to associate transmitted telemetry data. Can always be left as null and will be set automatically
        /// </summary>
        [MaxLength(256)]
        public string? TelemetryId { get; set; }
    }
}
