/*
 * Carries mission data for the Els category and maps it into the shared add/edit mission DTO. The
 * caller supplies StartDate, EndDate and MissionType directly. The general add/edit contract works
 * differently: it derives type and category from a flattened value and stamps the start time
 * itself.
 */
using DomainServices.Dto.Missions;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Missions;

public class AddEditELSMissionContract
{
    public Guid? Id { get; set; }
    public string? DispatchNumber { get; set; }
    public string? Keyword { get; set; }
    public string? Definition { get; set; }
    public string? AlarmDetail { get; set; }
    public string? Description { get; set; }
    public string? ObjectName { get; set; }
    /// <summary>
    /// This is non-nullable, so an unset value arrives as DateTime.MinValue and is passed on
    /// unchanged.
    /// </summary>
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Each per-service maximum time stays nullable and is copied as is, with no default filled in
    /// here.
    /// </summary>
    public int? MaxTimeFire { get; set; }
    public int? MaxTimeUsar { get; set; }
    public int? MaxTimeEMS { get; set; }
    public int? MaxTimePolice { get; set; }
    public int? MaxTimeArmy { get; set; }
    public int? MaxTimeOther { get; set; }
    public string? MapAddress { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public MissionStateEnum MissionState { get; set; }
    public MissionTypeEnum MissionType { get; set; }
    /// <summary>
    /// ExternalId and ObjectId go to the DTO under the same names, unchanged.
    /// </summary>
    public string? ExternalId { get; set; }
    public string? ObjectId { get; set; }


    public string? AdditionalInformation { get; set; }
    public string? Street { get; set; }
    public string? PostalCode { get; set; }
    public string? StreetNumber { get; set; }
    public string? District { get; set; }
    public string? City { get; set; }

    /// <summary>
    /// Fixes MissionCategory to Els whatever the input and maps AlarmDetail onto the DTO's Detail
    /// field. The other values keep their names.
    /// </summary>
    internal AddEditMissionDto ToAddEditMissionDto()
    {
        return new()
        {
            Definition = Definition,
            Description = Description,
            DispatchNumber = DispatchNumber,
            Id = Id,
            Keyword = Keyword,
            Detail = AlarmDetail,
            MissionType = MissionType,
            MissionCategory = MissionCategoryEnum.Els,
            MaxTimeFire = MaxTimeFire,
            MaxTimeArmy = MaxTimeArmy,
            MaxTimeEMS = MaxTimeEMS,
            MaxTimePolice = MaxTimePolice,
            MaxTimeOther = MaxTimeOther,
            MaxTimeUsar = MaxTimeUsar,
            MapAddress = MapAddress,
            MapLatitude = MapLatitude,
            MapLongitude = MapLongitude,
            StartDate = StartDate,
            EndDate = EndDate,
            MissionState = MissionState,
            ExternalId = ExternalId,
            ObjectName = ObjectName,
            ObjectId = ObjectId,
            AdditionalInformation = AdditionalInformation,
            Street = Street,
            PostalCode = PostalCode,
            StreetNumber = StreetNumber,
            District = District,
            City = City,
        };
    }
}
