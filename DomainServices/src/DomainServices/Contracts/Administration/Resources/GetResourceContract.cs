/*
 * Builds the read model of a resource from its entity and related data. The two multi-argument
 * public constructors first run the private constructor. It copies the resource's scalar fields,
 * maps its special equipment rows and takes the AwareMapping id, and each public constructor then
 * adds its own extras. The single-argument constructor copies a similar field set directly. It
 * skips special equipment and the AwareMapping id, and it is the only constructor that sets
 * FMSStatus. ExternalId and IsTransportResource have no setter, so only constructors can assign
 * them.
 */
using Common;
using Common.Encryption;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Resources
{
    public class GetResourceContract
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
        public string? Abbreviation { get; set; }
        public Guid? DepartamentStationId { get; set; }
        public Guid? MultiMissionDepartmentId { get; set; }
        /// <summary>
        /// Set only by the eight-argument constructor; every other constructor leaves it null.
        /// </summary>
        public AdministrativeEntityCreateInformationContract resourceCreateInformationContract { get; set; }
        public string? RadioCall { get; set; }
        public Guid? RadioChannelId { get; set; }
        public GetCompactRadioChannelContract? RadioChannelCompact { get; set; }
        public int RequiredResourceLeaderCount { get; set; }
        public int RequiredGroupLeaderCount { get; set; }
        public int RequiredStaffCount { get; set; }
        public int RequiredScbaCount { get; set; }
        public Guid? DistrictId { get; set; }
        public bool IsActive { get; set; }
        public bool IsOwnResource { get; set; }
        public bool IsExternal { get; set; }
        public string? ExternalId { get; }
        public string? Station { get; set; }
        public string? OPTA { get; set; }
        public string? LicensePlate { get; set; }
        public string? TelemetryId { get; set; }
        public string? Information { get; set; }
        public ServiceTypeContract? ServiceType { get; set; }
        public SymbolContract? Symbol { get; set; }
        public List<ResourceSpecialEquipmentContract> SpecialEquipments { get; set; }
        public Guid? ResourceTypeId { get; set; }
        public List<ResourceDeviceContract>? Devices { get; set; }
        public GetResourceStreamContract? StreamInformation { get; set; }
        public string? RadioChannel { get; set; }
        public string? Email { get; set; }
        public string? Phone { get; set; }
        public string? Mobile { get; set; }
        public bool IsDoctorResource { get; set; }
        public bool IsTransportResource { get; }
        public FMSResourceStatusEnum? FMSStatus { get; set; }
        public bool IsSSR { get; set; }
        public bool CreatedWithAPI { get; set; }
        public Guid? AwareMappingId { get; set; }
        /// <summary>
        /// Starts as an empty list. The four-argument constructor replaces it with the resource's
        /// mapped devices, and it becomes null when resource.ResourceDevices is null.
        /// </summary>
        public List<ResourceDeviceContract> CommunicationDevices { get; set; } = new List<ResourceDeviceContract>();
        public ResourceUpdateInformationContract? ResourceUpdateInformationContract { get; set; }
        public EditPermissionEnum EditPermission { get; set; }
        public bool IsEditable { get; set; }
        /// <summary>
        /// Starts as an empty list. The eight-argument constructor replaces it with the station ids
        /// from the resource's join rows, and it becomes null when
        /// resource.AdministrativeDepartmentStations is null.
        /// </summary>
        public List<Guid> AdministrativeDepartmentStations { get; set; } = new List<Guid>();

        /// <summary>
        /// Builds on the private constructor's copy and adds the symbol contract, the radio channel
        /// display text and the communication devices.
        /// </summary>
        public GetResourceContract(Resource resource, Symbol symbol, IEnumerable<ResourceSpecialEquipment> resourceSpecialEquipments, RadioChannel radioChannel) : this(resource, resourceSpecialEquipments)
        {
            // A null symbol leaves Symbol null instead of wrapping it.
            if (symbol != null)
            {
                this.Symbol = new SymbolContract(symbol);
            }

            // Joins name and description: Name "CH 5" with Description "Ops" gives "CH 5 - Ops". A
            // missing channel gives an empty string, and a null Description still leaves "CH 5 -
            // ".
            RadioChannel = radioChannel == null ? string.Empty : radioChannel.Name + " - " + radioChannel.Description;

            CommunicationDevices = resource?.ResourceDevices?.Select(x => new ResourceDeviceContract(x)).ToList();
        }

        /// <summary>
        /// For callers that already hold built symbol and device contracts. It also carries edit
        /// permission, creation and last-update information, and stream settings, and it assigns
        /// Symbol as given, even when null.
        /// </summary>
        public GetResourceContract(Resource resource, SymbolContract symbol, IEnumerable<ResourceSpecialEquipment> resourceSpecialEquipments, List<ResourceDeviceContract>? devices, ResourceStream streamInformation, ResourceUpdateInformationContract? resourceUpdateInformationContract, EditPermissionEnum editPermission, AdministrativeEntityCreateInformationContract administrativeEntityCreateInformationContract) : this(resource, resourceSpecialEquipments)
        {
            Symbol = symbol;
            Devices = devices;
            this.ResourceUpdateInformationContract = resourceUpdateInformationContract;
            EditPermission = editPermission;
            resourceCreateInformationContract = administrativeEntityCreateInformationContract;
            AdministrativeDepartmentStations = resource.AdministrativeDepartmentStations?.Select(x => x.AdministrativeDepartmentStationId).ToList();
            // Without stream settings, StreamInformation stays null.
            if (streamInformation != null)
            {
                // The password is decrypted with its stored salt only when an encrypted value
                // exists; otherwise it is null. Urls must not be null, because Enumerable.Select
                // throws on a null source. Each URL keeps its id, type, address, video stream URL
                // link and favourite flag, but not ExternalId.
                StreamInformation = new GetResourceStreamContract
                {
                    Login = streamInformation.Login,
                    Password = !string.IsNullOrEmpty(streamInformation.EncryptedPassword)
                        ? RijndaelManagedEncryption.DecryptRijndael(streamInformation.EncryptedPassword, streamInformation.PasswordSalt)
                        : null,
                    Urls = streamInformation.Urls.Select(x =>
                        new ResourceStreamUrlAddEditContract
                        {
                            Id = x.Id,
                            Type = x.Type,
                            Url = x.Url,
                            VideoStreamUrlId = x.VideoStreamUrlId,
                            IsFavouriteVideoStreamUrl = x.IsFavouriteVideoStreamUrl
                        }).ToList()
                };
            }
        }

        /// <summary>
        /// Lighter mapping without related data: SpecialEquipments, Symbol, Devices,
        /// StreamInformation and AwareMappingId stay null. FMSStatus, unlike in the other
        /// constructors, is filled from resource.FMSStatusEnum.
        /// </summary>
        public GetResourceContract(Resource resource)
        {
            this.Id = resource.Id;
            this.Abbreviation = resource.Abbreviation;
            this.Name = resource.Name;
            this.DepartamentStationId = resource.DepartmentId;
            this.MultiMissionDepartmentId = resource.MultiMissionDepartmentId;
            this.Station = resource.Station;
            this.IsActive = resource.IsActive;
            this.IsExternal = resource.IsExternal;
            this.IsOwnResource = resource.IsOwnResource;
            this.RadioCall = resource.RadioCall;
            this.RadioChannelId = resource.RadioChannelId;
            this.DistrictId = resource.DistrictId;
            this.LicensePlate = resource.LicensePlate;
            this.ExternalId = resource.ExternalId;
            this.Information = resource.Information;
            // The required crew counts come from the resource's nominal counts.
            this.RequiredGroupLeaderCount = resource.NominalGroupLeaderCount;
            this.RequiredStaffCount = resource.NominalStaffCount;
            this.FMSStatus = resource.FMSStatusEnum;
            this.RequiredResourceLeaderCount = resource.NominalResourceLeaderCount;
            this.RequiredScbaCount = resource.NominalScbaCount;
            this.ServiceType = new ServiceTypeContract(resource.ServiceType);
            this.ResourceTypeId = resource.ResourceTypeId;
            this.Email = resource.Email;
            this.Phone = resource.Phone;
            this.Mobile = resource.Mobile;
            this.IsDoctorResource = resource.IsDoctorResource;
            this.IsTransportResource = resource.IsTransportResource;
            this.IsSSR = resource.IsSSR;
            this.TelemetryId = resource.TelemetryId;
            this.CreatedWithAPI = resource.CreatedWithAPI;
            this.IsEditable = resource.IsEditable;
        }

        /// <summary>
        /// Shared base for the two richer constructors, and it does not set FMSStatus.
        /// resourceSpecialEquipments must not be null, since it is projected with Select.
        /// </summary>
        private GetResourceContract(Resource resource, IEnumerable<ResourceSpecialEquipment> resourceSpecialEquipments)
        {
            this.Id = resource.Id;
            this.Abbreviation = resource.Abbreviation;
            this.Name = resource.Name;
            this.DepartamentStationId = resource.DepartmentId;
            this.MultiMissionDepartmentId = resource.MultiMissionDepartmentId;
            this.Station = resource.Station;
            this.IsActive = resource.IsActive;
            this.IsExternal = resource.IsExternal;
            this.IsOwnResource = resource.IsOwnResource;
            this.RadioCall = resource.RadioCall;
            this.RadioChannelId = resource.RadioChannelId;
            this.DistrictId = resource.DistrictId;
            this.LicensePlate = resource.LicensePlate;
            this.ExternalId = resource.ExternalId;
            this.Information = resource.Information;
            this.RequiredGroupLeaderCount = resource.NominalGroupLeaderCount;
            this.RequiredStaffCount = resource.NominalStaffCount;
            this.RequiredResourceLeaderCount = resource.NominalResourceLeaderCount;
            this.RequiredScbaCount = resource.NominalScbaCount;
            this.ServiceType = new ServiceTypeContract(resource.ServiceType);
            this.SpecialEquipments = GetResourceSpecialEquipmentContracts(resourceSpecialEquipments);
            this.ResourceTypeId = resource.ResourceTypeId;
            this.Email = resource.Email;
            this.Phone = resource.Phone;
            this.Mobile = resource.Mobile;
            this.IsDoctorResource = resource.IsDoctorResource;
            this.IsTransportResource = resource.IsTransportResource;
            this.IsSSR = resource.IsSSR;
            this.TelemetryId = resource.TelemetryId;
            this.CreatedWithAPI = resource.CreatedWithAPI;
            // Null when the resource has no AwareMapping.
            this.AwareMappingId = resource.AwareMapping?.Id;
            this.IsEditable = resource.IsEditable;
        }

        /// <summary>
        /// Projects each special equipment row into a contract that holds the amount, both ids and
        /// the equipment name.
        /// </summary>
        private List<ResourceSpecialEquipmentContract> GetResourceSpecialEquipmentContracts(IEnumerable<ResourceSpecialEquipment> specialEquipments)
        {
            return specialEquipments.Select(p => new ResourceSpecialEquipmentContract(p)).ToList();
        }
    }
}
