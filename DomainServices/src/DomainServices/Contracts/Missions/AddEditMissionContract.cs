/*
 * Takes a general add/edit mission request and turns it into the shared mission DTO. A helper
 * first splits the flattened category-and-type value back into a separate category and type, then
 * the DTO is built. The start time is taken at the moment of conversion.
 */
using DomainServices.Dto.Missions;
using Common.Enums.EntityEnums;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Missions;

public class AddEditMissionContract
{
    public Guid? Id { get; set; }
    public string? DispatchNumber { get; set; }
    public string? Keyword { get; set; }
    public string? Definition { get; set; }
    public string? AlarmDetail { get; set; }
    public string? Description { get; set; }

    [Required]
    public MissionCategoryAndTypeFlattened MissionCategoryAndType { get; set; }

    public int? MaxTimeFire { get; set; }
    public int? MaxTimeUsar { get; set; }
    public int? MaxTimeEMS { get; set; }
    public int? MaxTimePolice { get; set; }
    public int? MaxTimeArmy { get; set; }
    public int? MaxTimeOther { get; set; }
    public string? MapAddress { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    /// <summary>
    /// Defaults to Alarmed when the request leaves the state out.
    /// </summary>
    public MissionStateEnum MissionState { get; set; } = MissionStateEnum.Alarmed;
    public Guid? ParentMissionId { get; set; }
    public string? Street { get; set; }
    public string? StreetNumber { get; set; }
    public string? City { get; set; }
    /// <summary>
    /// Mapped to the DTO's PostalCode field.
    /// </summary>
    public string? PostCode { get; set; }
    public string? District { get; set; }
    public string? County { get; set; }
    /// <summary>
    /// Passed through as is; null leaves the DTO's Els type unset.
    /// </summary>
    public ElsMissionTypeEnum? ElsMissionType { get; set; }

    /// <summary>
    /// StartDate is DateTime.UtcNow at the moment of the call, so converting the same contract
    /// twice gives two different start times. EndDate is left unset.
    /// </summary>
    public AddEditMissionDto ToAddEditMissionDto()
    {
        // The DTO's MissionType and MissionCategory both come from this one lookup, not from
        // separate inputs.
        var source = MissionCategoryAndTypeHelper.GetSourceValues(MissionCategoryAndType);

        return new()
        {
            County = County,
            Street = Street,
            District = District,
            StreetNumber = StreetNumber,
            City = City,
            PostalCode = PostCode,
            Definition = Definition,
            Description = Description,
            DispatchNumber = DispatchNumber,
            Id = Id,
            Keyword = Keyword,
            Detail = AlarmDetail,
            MissionType = source.MissionType,
            MissionCategory = source.MissionCategory,
            MaxTimeFire = MaxTimeFire,
            MaxTimeArmy = MaxTimeArmy,
            MaxTimeEMS = MaxTimeEMS,
            MaxTimePolice = MaxTimePolice,
            MaxTimeOther = MaxTimeOther,
            MaxTimeUsar = MaxTimeUsar,
            MapAddress = MapAddress,
            MapLatitude = MapLatitude,
            MapLongitude = MapLongitude,
            StartDate = DateTime.UtcNow,
            MissionState = MissionState,
            ParentMissionId = ParentMissionId,
            ElsMissionType = ElsMissionType
        };
    }
}
