/*
 * Master data for a resource. It covers identity, contact details, department and district links,
 * a radio channel, a symbol, nominal staffing counts, the current FMS status, and a map position
 * whose coordinates, address, date and source are written only through the SetMapPosition
 * overloads. Devices attach through three separate ResourceDevice relationships, which
 * AllResourceDevices merges for reading. A resource can point to another Resource as its
 * GroupingResource. CreatedWithAPI is reported as the single unmodifiable property, and a
 * non-persisted flag exists to lift that restriction temporarily.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [Table("Resource")]
  public class Resource : AdministrativeEntityBase
                                , IGeoLocalizableEntity, IDeletableEntity, IEntity, IModifableExternalIdEntity
                                , IExternalTimestampEntity
                                , IEntityWithUnmodifiableProperties
                                , IHasAdministrativeDepartmentStations<ResourceAdministrativeDepartmentStation>
  {
    [TemplateIgnoreClone]
    public DateTime? DeleteDate { get; set; }

    /// <summary>
    /// When DataAnnotations validation runs, Required rejects null and, by default, empty or
    /// whitespace-only strings.
    /// </summary>
    [Required]
    public string Name { get; set; }

    [MaxLength(450)]
    public string Abbreviation { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }

    [JsonIgnore]
    public Guid? ResourceTypeId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public ResourceType ResourceType { get; set; }

    public string Information { get; set; }

    public string Email { get; set; }

    public string LicensePlate { get; set; }

    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public string Station { get; set; }

    public Guid? DepartmentId { get; set; }

    public Guid? MultiMissionDepartmentId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public DepartmentStation Department { get; set; }

    [JsonIgnore]
    public Guid? DistrictId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public District District { get; set; }

    public bool IsSingleMissionResource { get; set; }

    public bool IsActive { get; set; }

    public bool IsOwnResource { get; set; }

    public bool IsExternal { get; set; }

    /// <summary>
    /// StringLength caps the external identifier at 250 characters, which is shorter than the 450
    /// allowed for Abbreviation.
    /// </summary>
    [TemplateIgnoreClone]
    [StringLength(250)]
    public string ExternalId { get; set; }

    public string Phone { get; set; }

    public string Mobile { get; set; }

    public string RadioCall { get; set; }

    [JsonIgnore]
    public Guid? RadioChannelId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public RadioChannel RadioChannel { get; set; }

    ///<inheritdoc/>
    public FMSResourceStatusEnum? FMSStatusEnum { get; set; }
    ///<inheritdoc/>
    [TemplateIgnoreClone]
    public DateTime? FMSStatusDate { get; set; }
    ///<inheritdoc/>
    public ResourceDataSourceEnum FMSStatusSource { get; set; }

    ///<inheritdoc/>
    public double? MapLongitude { get; private set; }

    ///<inheritdoc/>
    public double? MapLatitude { get; private set; }

    ///<inheritdoc/>
    public string MapAddress { get; private set; }

    ///<inheritdoc/>
    [TemplateIgnoreClone]
    public DateTime? MapPositionDate { get; private set; }
    ///<inheritdoc/>
    [TemplateIgnoreClone]
    public ResourceDataSourceEnum MapPositionSource { get; private set; }

    /// <summary>
    /// The nominal counts are plain ints with no range checks here, and they default to zero.
    /// </summary>
    public int NominalGroupLeaderCount { get; set; }

    public int NominalStaffCount { get; set; }

    public int NominalResourceLeaderCount { get; set; }

    public int NominalScbaCount { get; set; }

    public string SymbolBrush { get; set; }

    [JsonIgnore]
    public Guid? SymbolId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Symbol Symbol { get; set; }

    public string SymbolLabel { get; set; }

    public bool IsGroupingResource { get; set; }

    /// <summary>
    /// This is a self-reference: it points to another Resource that acts as this one's grouping
    /// resource.
    /// </summary>
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Guid? GroupingResourceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Resource GroupingResource { get; set; }

    public bool IsGroupLeadingResource { get; set; }

    public bool IsTransportResource { get; set; }

    public bool IsDoctorResource { get; set; }

    public bool CreatedWithAPI { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public IList<MissionResource> MissionResources { get; set; }

    /// <summary>
    /// ResourceDevice has three navigations of type Resource. InverseProperty pairs each of these
    /// three lists with a different one of them, so the mapping can tell the relationships apart.
    /// </summary>
    [JsonIgnore]
    [InverseProperty(nameof(ResourceDevice.Resource))]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public IList<ResourceDevice> ResourceDevices { get; set; }

    [JsonIgnore]
    [InverseProperty(nameof(ResourceDevice.SingleMissionResource))]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public IList<ResourceDevice> SingleMissionResourceDevices { get; set; }

    [JsonIgnore]
    [InverseProperty(nameof(ResourceDevice.GroupingResource))]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public IList<ResourceDevice> GroupingResourceDevices { get; set; }

    /// <summary>
    /// NotMapped: the value is rebuilt on every read and is never stored.
    /// </summary>
    [NotMapped]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public List<ResourceDevice> AllResourceDevices
    {
      get
      {
        // A new list is built on each call, so changing the result leaves the three underlying
        // collections untouched.
        var resourceDevices = new List<ResourceDevice>();
        // Null collections are skipped; if all three are null, the result is an empty list, not
        // null.
        if (ResourceDevices is not null)
        {
          resourceDevices.AddRange(ResourceDevices);
        }

        if (SingleMissionResourceDevices is not null)
        {
          resourceDevices.AddRange(SingleMissionResourceDevices);
        }

        if (GroupingResourceDevices is not null)
        {
          resourceDevices.AddRange(GroupingResourceDevices);
        }

        // The order is ResourceDevices, then SingleMissionResourceDevices, then
        // GroupingResourceDevices, and duplicates are kept. For example, a device whose ResourceId
        // and GroupingResourceId both point here appears twice when both lists hold it.
        return resourceDevices;
      }
    }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public IList<ResourceSpecialEquipment> ResourceSpecialEquipment { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public IList<ResourceGroupTemplateMember> ResourceGroupTemplateMembers { get; set; }

    public ResourceStream StreamInformation { get; set; }

    public DateTime? ExternalTimestamp { get; set; }

    public string HomeStation { get; set; }

    public bool IsSSR { get; set; }

    public List<ResourceAdministrativeDepartmentStation> AdministrativeDepartmentStations { get; set; }

    [MaxLength(256)]
    public string TelemetryId { get; set; }

    /// <summary>
    /// This flag is not persisted and starts as false on every instance, so each one begins with
    /// the restriction in force.
    /// </summary>
    [NotMapped]
    public bool TemporarilyAllowModificationOfUnmodifiableProperties { get; set; } = false;

    public AwareMapping AwareMapping { get; set; }


    /// <inheritdoc cref="IGeoLocalizableEntity"/>
    public void SetMapPosition(GeoLocation geoLocation, ResourceDataSourceEnum mapPositionSource, DateTime mapPositionDate)
    {
      // The position is written first, then its source and date, so all five map fields change
      // together. The one-argument overload on its own leaves MapPositionSource and
      // MapPositionDate as they were.
      SetMapPosition(geoLocation);
      MapPositionSource = mapPositionSource;
      MapPositionDate = mapPositionDate;
    }

    public void SetMapPosition(GeoLocation geoLocation)
    {
      // A null location becomes GeoLocation.Empty, so the deconstruction has an instance to read;
      // the fourth part is discarded.
      geoLocation = geoLocation ?? GeoLocation.Empty;
      (this.MapLongitude, this.MapLatitude, this.MapAddress, _) = geoLocation;
    }

    ///<inheritdoc cref=" IEntityWithUnmodifiableProperties"/>
    public IEnumerable<string> GetNamesOfUnmodifiableProperties()
      => new string[] { nameof(this.CreatedWithAPI) };
  }
}
