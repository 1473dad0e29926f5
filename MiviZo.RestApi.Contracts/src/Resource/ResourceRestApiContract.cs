using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;

namespace MiviZo.RestApi.Contracts.Resource
{
    /// <summary>
    /// Used for create/edit resource requests via REST API
    /// </summary>
    public class ResourceRestApiContract : MissionComponentRestApiContract
    {
        /// <summary>
        /// Resource name/designation (e.g: Funkstreife 1, ELW 1, RTW 1...)
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Call sign
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Service type of the resource - <see cref="RestApiResourceServicesEnum"/>
        /// </summary>
        [Required]
        [EnumValidator]
        public RestApiResourceServicesEnum ServiceType { get; set; }

        /// <summary>
        /// Count of required group leaders for the resource
        /// </summary>
        public int RequiredGroupLeaderCount { get; set; }

        /// <summary>
        /// Count of required staff for the resource
        /// </summary>
        public int RequiredStaffCount { get; set; }

        /// <summary>
        /// Count of required resource leaders for the resource
        /// </summary>
        public int RequiredResourceLeaderCount { get; set; }

        /// <summary>
        /// Count of required SCBA's for the resource
        /// </summary>
        public int RequiredScbaCount { get; set; }

        /// <summary>
        /// Additional resource information
        /// </summary>
        public string Information { get; set; }

        /// <summary>
        /// Free-text station name, separate from DepartmentStationId.
        /// </summary>
        public string Station { get; set; }
        public string RadioChannel { get; set; }

        /// <summary>
        /// Radio call sign
        /// </summary>
        public string RadioCall { get; set; }

        /// <summary>
        /// Email address of the resource
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Phone number of the resource
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Mobile number of the resource
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// ResourceType description field inserted by the user (FireFighters, Rescuers...)
        /// </summary>
        public string ResourceType { get; set; }

        /// <summary>
        /// MonitoringId is the identifier of the resource in external telemetry systems
        /// It can be IMEI for a telephone or a unique ID for an asset tracker
        /// </summary>
        public string MonitoringId { get; set; }

        /// <summary>
        /// Department station ID to which this resource belongs
        /// </summary>
        public Guid? DepartmentStationId { get; set; }

        /// <summary>
        /// In case of multi-mission configuration, this is the department ID from which the resource can be viewed primarily
        /// DepartmentStationId contains the station on which it was created (always BasicDepartrment id) but we want it to be shown
        /// in a completely different MissionDepartment
        /// It is used in multi-mission settings
        /// </summary>
        public Guid? MultiMissionDepartmentId { get; set; }

        /// <summary>
        /// Is the resource the owner of the current mission/incident?
        /// </summary>
        public bool IsOwnResource { get; set; }

        /// <summary>
        /// Is this resource active?
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Is the resource external?
        /// It is not in use
        /// </summary>
        public bool IsExternal { get; set; }

        /// <summary>
        /// Vehicle license plate
        /// </summary>
        public string LicensePlate { get; set; }

        /// <summary>
        /// Resource district name that may apply to ambulances/rescue service vehicles, not for fire brigade
        /// </summary>
        public string DistrictName { get; set; }

        /// <summary>
        /// True if this resource can act as a doctor resource for a hospital victim
        /// </summary>
        public bool IsDoctorResource { get; set; }

        /// <summary>
        /// True if this resource can act as a transport resource for a hospital victim
        /// </summary>
        public bool IsTransportResource { get; set; }

        /// <summary>
        /// Home station (mostly gets inserted from the mobile app)
        /// </summary>
        public string HomeStation { get; set; }

        /// <summary>
        /// ID of the symbol (already created in the DB)
        /// </summary>
        public Guid? SymbolId { get; set; }

        /// <summary>
        /// <see cref="OPTA"/> on-premises telemetry identifier
        /// </summary>
        public string OPTA { get; set; }

        /// <summary>
        /// From BranemexLive
        /// </summary>
        public ResourceStreamCredentialsRestApiContract StreamCredentials { get; set; }
        
        /// <summary>
        /// TelemetryId determines whether to use device position or external-provided position
        /// When set, device position takes priority; when null, external position is used
        /// </summary>
        public string TelemetryId { get; set; }

        /// <summary>
        /// A null list means no devices are sent. The shown contract does not say how that is
        /// treated.
        /// </summary>
        public List<ResourceDeviceRestApiContract> Devices { get; set; }

        /// <summary>
        /// Skip Share Options.
        /// </summary>
        public bool? IgnoreShareOptions { get; set; }
    }

    /// <summary>
    /// Stream login data, with the Password in plain text.
    /// </summary>
    public class ResourceStreamCredentialsRestApiContract
    {
        public String Login { get; set; }
        public String Password { get; set; }
        public List<ResourceStreamUrlRestApiContract> StreamInformation { get; set; }
    }
}
