/*
 * Carries a resource's editable fields between callers and the Resource entity in both directions.
 * The entity constructor and FillFromEntity read an entity into the contract, and GetEntity writes
 * the contract onto a new or existing entity. MergeContract folds a second contract into this one,
 * keeping the current value wherever the incoming one is blank. The contract also carries a CSV
 * row number and a list of administrative department station ids, which the entity mapping only
 * partly reads and writes.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Contracts.Administration.Resources;

public class AddEditResourceContract : IConvertableToEntity<Resource>, IFillableFromEntity<Resource>, ICsvImportContractWithRowNumber, IHasAdministrativeDepartmentStationsContract
{
    public Guid? Id { get; set; }

    [MaxLength(400), TranslatedRequired]
    public string Name { get; set; }
    
    public string Abbreviation { get; set; }
    public string RadioCall { get; set; }
    public Guid? RadioChannelId { get; set; }
    public GetCompactRadioChannelContract RadioChannel { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public Guid? MultiMissionDepartmentStationId { get; set; }
    /// <summary>
    /// Nullable here but stored as non-nullable Nominal counts: GetEntity turns null into 0, and
    /// FillFromEntity reads that 0 back, so a round trip replaces null with 0.
    /// </summary>
    public int? RequiredResourceLeaderCount { get; set; }
    public int? RequiredGroupLeaderCount { get; set; }
    public int? RequiredStaffCount { get; set; }
    public int? RequiredScbaCount { get; set; }
    
    public Guid? DistrictId { get; set; }
    
    public bool IsActive { get; set; }
    
    public bool IsOwnResource { get; set; }
    
    public bool IsExternal { get; set; }
    
    public bool IsDoctorResource { get; set; }
    
    public bool IsTransportResource { get; set; }
    
    public bool IsSingleMissionResource { get; set; }
    
    public string ExternalId { get; set; }

    public string Station { get; set; }

    public string LicensePlate { get; set; }
    
    public string Information { get; set; }
    
    public Guid? SymbolId { get; set; }
    
    public Guid? ResourceTypeId { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }
    
    public List<ResourceSpecialEquipmentContract> SpecialEquipments { get; set; }
   
    public List<ResourceDeviceContract> Devices { get; set; }
 

    public string Email { get; set; }

    public string Phone { get; set; }

    public string Mobile { get; set; }

    public string HomeStation { get; set; }

    public ResourceStreamAddEditContract StreamInformation { get; set; }

    public DateTime? ExternalTimestamp { get; set; }

    public DateTime? DeleteDate { get; set; }

    public string StreamLogin { get; set; }

    public string StreamPassword { get; set; }

    public bool IsSSR { get; set; }

    [MaxLength(256)]
    public string TelemetryId { get; set; }
    
    public bool CreatedWithAPI { get; set; }
    
    public int? CsvImportFileRowNumber { get; set; }

    public string ResourceType { get; set; }

    public Guid? AwareMappingId { get; set; }
    
    public bool IsEditable { get; set; }
    
    public AdministrativeEntityCreator Creator { get; set; }
    
    public bool? IgnoreShareOptions { get; set; }
    
    /// <summary>
    /// Starts as an empty list, but FillFromEntity can overwrite it with null when the entity has
    /// no AdministrativeDepartmentStations collection.
    /// </summary>
    public List<Guid> AdministrativeDepartmentStations { get; set; } = new();

    public AddEditResourceContract() { }

    public AddEditResourceContract(Resource resource)
    {
        // Builds a contract from an existing entity by delegating to FillFromEntity.
        FillFromEntity(resource);
    }

    /// <summary>
    /// Gets non changeable parts contract for value unique, so that it is differentiable by different station
    /// </summary>
    public UniqueValueContract GetUniqueValueContract()
    {
        // A missing Id is passed as Guid.Empty, and ExternalId is used both as the value and as
        // the only entry of the list.
        return new UniqueValueContract(Id ?? Guid.Empty, ExternalId, new List<string>() { ExternalId });
    }

    /// <summary>
    /// Overwrites a field only when the incoming contract supplies something: non-blank strings,
    /// non-null ids, dates and counts, a non-zero ServiceType and non-empty lists. For example,
    /// current Name "Pump 1" with incoming "  " keeps "Pump 1", while current RequiredStaffCount 4
    /// with incoming 0 becomes 0, because 0 is not null.
    /// </summary>
    public AddEditResourceContract MergeContract(AddEditResourceContract contract)
    {
        // The merge target is this contract itself, so the receiver is changed and returned rather
        // than copied. Afterwards, assigned lists and StreamInformation are the same objects the
        // incoming contract holds.
        var entity = this;

        // Copied without a check, so a null in the incoming contract clears the receiver's value.
        entity.IgnoreShareOptions = contract.IgnoreShareOptions;
        if(!contract.Name.IsNullOrWhiteSpace())
            entity.Name = contract.Name;

        if(!contract.Abbreviation.IsNullOrWhiteSpace())
            entity.Abbreviation = contract.Abbreviation;

        if(!contract.RadioCall.IsNullOrWhiteSpace())
            entity.RadioCall = contract.RadioCall;

        if(contract.RadioChannelId != null)
            entity.RadioChannelId = contract.RadioChannelId;

        if(contract.DepartmentStationId != null)
            entity.DepartmentStationId = contract.DepartmentStationId;

        if(contract.MultiMissionDepartmentStationId != null)
            entity.MultiMissionDepartmentStationId = contract.MultiMissionDepartmentStationId;
        
        if(contract.RequiredResourceLeaderCount != null)
            entity.RequiredResourceLeaderCount = contract.RequiredResourceLeaderCount;
        
        if(contract.RequiredGroupLeaderCount != null)
            entity.RequiredGroupLeaderCount = contract.RequiredGroupLeaderCount;

        if(contract.RequiredStaffCount != null)
            entity.RequiredStaffCount = contract.RequiredStaffCount;
         
        if(contract.RequiredScbaCount != null)
            entity.RequiredScbaCount = contract.RequiredScbaCount;

        if (contract.DistrictId != null)
            entity.DistrictId = contract.DistrictId;

        if(!contract.Station.IsNullOrWhiteSpace())
            entity.Station = contract.Station;

        if(!contract.LicensePlate.IsNullOrWhiteSpace())
            entity.LicensePlate = contract.LicensePlate;

        if(!contract.Information.IsNullOrWhiteSpace())
            entity.Information = contract.Information;

        if(contract.SymbolId != null)
            entity.SymbolId = contract.SymbolId;

        if(contract.ResourceTypeId != null)
            entity.ResourceTypeId = contract.ResourceTypeId;

        // The enum value 0 counts as not supplied, so a merge can never set ServiceType to the
        // member with value 0.
        if(contract.ServiceType != 0)
            entity.ServiceType = contract.ServiceType;

        // Lists are replaced whole and only when non-empty; an empty or null incoming list leaves
        // the receiver's list as it is.
        if (contract.SpecialEquipments?.Count > 0)
            entity.SpecialEquipments = contract.SpecialEquipments;

        if (contract.Devices?.Count > 0)
            entity.Devices = contract.Devices;

        if(!contract.Email.IsNullOrWhiteSpace())
            entity.Email = contract.Email;

        if(!contract.Phone.IsNullOrWhiteSpace())
            entity.Phone = contract.Phone;

        if(!contract.Mobile.IsNullOrWhiteSpace())
            entity.Mobile = contract.Mobile;

        if(!contract.HomeStation.IsNullOrWhiteSpace())
            entity.HomeStation = contract.HomeStation;

        if(contract.StreamInformation != null)
            entity.StreamInformation = contract.StreamInformation;

        if(contract.ExternalTimestamp != null)
            entity.ExternalTimestamp = contract.ExternalTimestamp;

        if(contract.DeleteDate != null)
            entity.DeleteDate = contract.DeleteDate;

        if(!contract.StreamLogin.IsNullOrWhiteSpace())
            entity.StreamLogin = contract.StreamLogin;

        if(!contract.StreamPassword.IsNullOrWhiteSpace())
            entity.StreamPassword = contract.StreamPassword;

        if(!contract.TelemetryId.IsNullOrWhiteSpace())
            entity.TelemetryId = contract.TelemetryId;

        // The boolean flags, Id, ExternalId, Creator, AwareMappingId and
        // AdministrativeDepartmentStations are not part of the merge and keep the receiver's
        // values.
        return entity;
    }

    /// <summary>
    /// Writes the contract onto the given entity or onto a new one, overwriting each mapped field
    /// even when the contract holds null. It leaves the entity's stream information, devices and
    /// administrative department stations as they are.
    /// </summary>
    public Resource GetEntity(Resource entity = null)
    {
        if (entity == null)
        {
            entity = new Resource();

            // The contract's Id is applied only to a newly created entity; an entity passed in
            // keeps its own key.
            if(Id != null)
                entity.Id = Id.Value;
        }

        entity.Name = Name;
        entity.Abbreviation = Abbreviation;
        entity.Station = Station;
        entity.HomeStation = HomeStation;
        entity.IsActive = IsActive;
        entity.IsExternal = IsExternal;
        entity.ExternalId = ExternalId;
        entity.IsOwnResource = IsOwnResource;
        entity.RadioCall = RadioCall;
        entity.IsSingleMissionResource = IsSingleMissionResource;        
        entity.RadioChannelId = RadioChannelId;
        entity.NominalGroupLeaderCount = RequiredGroupLeaderCount ?? 0;
        entity.NominalStaffCount = RequiredStaffCount ?? 0;
        entity.NominalResourceLeaderCount = RequiredResourceLeaderCount ?? 0;
        entity.NominalScbaCount = RequiredScbaCount ?? 0;
        entity.DistrictId = DistrictId;
        // Set to false on every call, whatever the entity held before.
        entity.IsGroupingResource = false;
        entity.LicensePlate = LicensePlate;
        entity.Information = Information;
        // Null entries are dropped and each remaining one is converted by GetSpecialEquipment. A
        // null SpecialEquipments list sets the entity's collection to null.
        entity.ResourceSpecialEquipment = SpecialEquipments?.Where(specialEquipment => specialEquipment != null).Select(GetSpecialEquipment).ToList();
        entity.ServiceType = ServiceType;
        entity.SymbolId = SymbolId;
        entity.DepartmentId = DepartmentStationId;
        entity.MultiMissionDepartmentId = MultiMissionDepartmentStationId;
        entity.ResourceTypeId = ResourceTypeId;
        entity.Email = Email;
        entity.Phone = Phone;
        entity.Mobile = Mobile;
        entity.IsTransportResource = IsTransportResource;
        entity.IsDoctorResource = IsDoctorResource;
        entity.ExternalTimestamp = ExternalTimestamp;
        entity.IsSSR = IsSSR;
        entity.TelemetryId = TelemetryId;
        entity.CreatedWithAPI = CreatedWithAPI;
        entity.DeleteDate = DeleteDate;
        entity.IsEditable = IsEditable;
        entity.SetCreator(Creator);

        return entity;
    }

    /// <summary>
    /// Copies the entity's fields into this contract, including nested special equipment, devices
    /// and stream data. ExternalTimestamp, CreatedWithAPI and CsvImportFileRowNumber are not read
    /// and keep their current values.
    /// </summary>
    public void FillFromEntity(Resource entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        IsSingleMissionResource = entity.IsSingleMissionResource;
        Abbreviation = entity.Abbreviation;
        Station = entity.Station;
        HomeStation = entity.HomeStation;
        IsActive = entity.IsActive;
        IsExternal = entity.IsExternal;
        ExternalId = entity.ExternalId;
        IsOwnResource = entity.IsOwnResource;
        RadioCall = entity.RadioCall;
        RadioChannelId = entity.RadioChannelId;
        RequiredGroupLeaderCount = entity.NominalGroupLeaderCount;
        RequiredStaffCount = entity.NominalStaffCount;
        RequiredResourceLeaderCount = entity.NominalResourceLeaderCount;
        RequiredScbaCount = entity.NominalScbaCount;
        DistrictId = entity.DistrictId;
        LicensePlate = entity.LicensePlate;
        Information = entity.Information;
        // A null collection on the entity yields null here, not an empty list.
        SpecialEquipments = entity.ResourceSpecialEquipment?.Select(x => new ResourceSpecialEquipmentContract(x)).ToList();
        ServiceType = entity.ServiceType;
        SymbolId = entity.SymbolId;
        DepartmentStationId = entity.DepartmentId;
        MultiMissionDepartmentStationId = entity.MultiMissionDepartmentId;
        ResourceTypeId = entity.ResourceTypeId;
        Email = entity.Email;
        Phone = entity.Phone;
        Mobile = entity.Mobile;
        IsTransportResource = entity.IsTransportResource;
        IsDoctorResource = entity.IsDoctorResource;
        IsSSR = entity.IsSSR;
        DeleteDate = entity.DeleteDate;
        TelemetryId = entity.TelemetryId;
        IsEditable = entity.IsEditable;
        Creator = entity.Creator;
        // Only the station ids are kept from the link records.
        AdministrativeDepartmentStations = entity.AdministrativeDepartmentStations?.Select(q => q.AdministrativeDepartmentStationId).ToList();
        // Each device contract takes its ResourceId from the parent entity, and its ConnectionType
        // is fixed to ResourceId whatever the stored device holds.
        Devices = entity.ResourceDevices.Select(x => new ResourceDeviceContract
        {
            Id = x.Id,
            ResourceId = entity.Id,
            OPTA = x.OPTA,
            MonitoringId = x.MonitoringId,
            ConnectionType = ResourceDeviceConnectionType.ResourceId
        }).ToList();

        // When the entity has no stream information, StreamInformation is not reset and keeps any
        // earlier value.
        if (entity.StreamInformation != null)
        {
            // The stored password is decrypted with its stored salt; an empty or null encrypted
            // password gives a null Password. A null Urls collection stays null.
            StreamInformation = new ResourceStreamAddEditContract
            {
                Login = entity.StreamInformation.Login,
                Password = string.IsNullOrEmpty(entity.StreamInformation.EncryptedPassword)
                    ? null
                    : global::Common.Encryption.RijndaelManagedEncryption.DecryptRijndael(
                        entity.StreamInformation.EncryptedPassword, entity.StreamInformation.PasswordSalt),
                Urls = entity.StreamInformation.Urls?.Select(x => new ResourceStreamUrlAddEditContract
                    {
                        Id = x.Id,
                        Type = x.Type,
                        Url = x.Url,
                        VideoStreamUrlId = x.VideoStreamUrlId,
                        IsFavouriteVideoStreamUrl = x.IsFavouriteVideoStreamUrl
                    })
                    .ToList()
            };
        }
    }
    
    /// <summary>
    /// Copies only the equipment id, resource id and amount; the new record carries no Id of its
    /// own.
    /// </summary>
    private ResourceSpecialEquipment GetSpecialEquipment(ResourceSpecialEquipmentContract specialEquipment)
    {
        return new ResourceSpecialEquipment
        {
            SpecialEquipmentId = specialEquipment.SpecialEquipmentId,
            ResourceId = specialEquipment.ResourceId,
            Amount = specialEquipment.Amount
        };
    }
}
