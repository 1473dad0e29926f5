/*
 * Builds a new mission entity straight from a multiple-mission request, with no DTO in between.
 * Start time, type and state are fixed at conversion. The one caller-supplied default duration
 * fills every per-service maximum time.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Missions;
using Mission = DomainModel.Entitites.Mission;

public class AddEditMultipleMissionContract
{
    public Guid? Id { get; set; }
    public string? City { get; set; }
    /// <summary>
    /// ZipCode becomes the entity's PostCode.
    /// </summary>
    public string? ZipCode { get; set; }
    public string? Street { get; set; }
    public string? StreetNumber { get; set; }
    public string? Countie { get; set; }
    public string? AdditionalInformation { get; set; }
    public string? ObjectName { get; set; }
    public string? ObjectId { get; set; }
    /// <summary>
    /// Keyword and Definition land on AlarmKeyword and AlarmDefinition.
    /// </summary>
    public string? Keyword { get; set; }
    public string? Definition { get; set; }
    public string? AlarmDetail { get; set; }
    public Guid? PriorityId { get; set; }
    public string? ReporterContactPerson { get; set; }
    public string? Contact { get; set; }
    /// <summary>
    /// Copied to the entity as is; it is false when not supplied.
    /// </summary>
    public bool OperationIsChargeable { get; set; }
    public string? RecordPayer { get; set; }
    public string? MaterialNeeded { get; set; }
    public string? ExpectedOperationDuration { get; set; }
    public string? MapAddress { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }

    /// <summary>
    /// Sets StartDate to the current UTC time, MissionType to Standard and MissionState to Alarmed.
    /// Example: a default of 30 sets all six MaxTime...InMinutes fields to 30.
    /// </summary>
    public Mission ToEntity(int defaultMaxMissionResourceTimeInMinutes)
    {
        return new()
        {
            StartDate = DateTime.UtcNow,
            MissionType = MissionTypeEnum.Standard,

            City = City,
            PostCode = ZipCode,
            Street = Street,
            StreetNumber = StreetNumber,
            ObjectName = ObjectName,
            ObjectId = ObjectId,

            AlarmKeyword = Keyword,
            AlarmDefinition = Definition,
            AlarmDetail = AlarmDetail,
            PriorityId = PriorityId,

            ReporterContactPerson = ReporterContactPerson,
            Contact = Contact,
            OperationIsChargeable = OperationIsChargeable,
            RecordPayer = RecordPayer,
            MaterialNeeded = MaterialNeeded,
            ExpectedOperationDuration = ExpectedOperationDuration,
            MissionState = MissionStateEnum.Alarmed,

            MaxTimeArmyInMinutes = defaultMaxMissionResourceTimeInMinutes,
            MaxTimeEMSInMinutes = defaultMaxMissionResourceTimeInMinutes,
            MaxTimeFireInMinutes = defaultMaxMissionResourceTimeInMinutes,
            MaxTimeOtherInMinutes = defaultMaxMissionResourceTimeInMinutes,
            MaxTimePoliceInMinutes = defaultMaxMissionResourceTimeInMinutes,
            MaxTimeUsarInMinutes = defaultMaxMissionResourceTimeInMinutes
        };
    }
}
