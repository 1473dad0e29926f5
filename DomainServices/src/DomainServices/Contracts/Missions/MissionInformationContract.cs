/*
 * Exposes a mission's editable details as a form model and maps a Mission entity onto it. The
 * parameterless constructor leaves every property at its default so a caller or binder can fill
 * it. The entity constructor copies fields one by one and derives the flattened category-and-type
 * value through MissionCategoryAndTypeHelper. It also converts each per-service maximum time from
 * the entity's minutes into hours through DateTimeHelper.ConvertMinutesToHours. The contract
 * refers to district and priority by Id rather than by object.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums;
using Common.Enums.EntityEnums;
using CsvHelper.Configuration;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Missions;
using Mission = DomainModel.Entitites.Mission;

public class MissionInformationContract
{
    public Guid Id { get; set; }
    public string AlarmKeyword { get; set; }
    public string AlarmDefinition { get; set; }
    public string AlarmDetail { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// Checked by DataAnnotations validation; none of the other properties here carries a
    /// validation attribute.
    /// </summary>
    [Required]
    public MissionTypeEnum MissionType { get; set; }
    public MissionCategoryEnum MissionCategory { get; set; }

    /// <summary>
    /// Derived only in the entity constructor. When an instance is built with the parameterless
    /// constructor, this is not recomputed from MissionType and MissionCategory and holds whatever
    /// the caller sets.
    /// </summary>
    public MissionCategoryAndTypeFlattened MissionCategoryAndType { get; set; }

    public string DispatchNumber { get; set; }

    public string Street { get; set; }
    public string StreetNumber { get; set; }
    public string City { get; set; }

    public Guid? ParentMissionId { get; set; }

    public string PostCode { get; set; }
    public Guid? DistrictId { get; set; }
    public string AdditionalInformation { get; set; }
    public string ObjectName { get; set; }
    public string ObjectId { get; set; }
    public int? YearId { get; set; }

    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public bool IsLocked { get; set; }
    public DateTime? LockDate { get; set; }
    public MissionStateEnum MissionState { get; set; }

    public string ReporterContactPerson { get; set; }

    public string SituationReported { get; set; }

    public string SituationObserved { get; set; }

    public bool OperationIsChargeable { get; set; }

    public string RecordPayer { get; set; }

    public string MaterialNeeded { get; set; }

    public string ExpectedOperationDuration { get; set; }
    public Guid? PriorityId { get; set; }

    public bool ClosingReport { get; set; }

    /// <summary>
    /// Maximum time in hours. The entity stores it in minutes, and the entity constructor converts
    /// it; the same holds for the other MaxTime properties below.
    /// </summary>
    public int? MaxTimeFire { get; set; }

    
    public int? MaxTimeUsar { get; set; }

    public int? MaxTimeEMS { get; set; }

  
    public int? MaxTimePolice { get; set; }

    public int? MaxTimeArmy { get; set; }
    public int? MaxTimeOther { get; set; }

    public string MapAddress { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }

    public string ExternalId { get; set; }
    public string County { get; set; }

    public ElsMissionTypeEnum? ElsMissionType { get; set; }  
    /// <summary>
    /// Leaves all values at their defaults, including MissionType and MissionState at their enums'
    /// zero values, so the caller must fill the fields it needs.
    /// </summary>
    public MissionInformationContract()
    {
    }

    /// <summary>
    /// Dereferences mission immediately, so it must not be null. Reference-typed values such as
    /// strings are assigned as they are on the entity.
    /// </summary>
    public MissionInformationContract(Mission mission)
    {
        Id = mission.Id;
        AlarmKeyword = mission.AlarmKeyword;
        AlarmDefinition = mission.AlarmDefinition;
        AlarmDetail = mission.AlarmDetail;
        Description = mission.Description;
        MissionType = mission.MissionType;
        MissionCategory = mission.MissionCategory;
        // Uses the same helper call as the list contracts, so the flattened value matches what
        // mission lists show for the same category and type.
        MissionCategoryAndType = MissionCategoryAndTypeHelper.GetValue(mission.MissionCategory, mission.MissionType);
        DispatchNumber = mission.DispatchNumber;
        Street = mission.Street;
        StreetNumber = mission.StreetNumber;
        City = mission.City;
        PostCode = mission.PostCode;
        // Only the district's Id is carried over, not a district name as in the list contracts.
        DistrictId = mission.DistrictId;
        County = mission.County;
        AdditionalInformation = mission.AdditionalInformation;
        ObjectName = mission.ObjectName;
        ObjectId = mission.ObjectId;
        ExternalId = mission.ExternalId;
        YearId = mission.YearId;
        StartDate = mission.StartDate;
        EndDate = mission.EndDate;
        IsLocked = mission.IsLocked;
        LockDate = mission.LockDate;
        MissionState = mission.MissionState;
        ReporterContactPerson = mission.ReporterContactPerson;
        SituationReported = mission.SituationReported;
        SituationObserved = mission.SituationObserved;
        OperationIsChargeable = mission.OperationIsChargeable;
        RecordPayer = mission.RecordPayer;
        MaterialNeeded = mission.MaterialNeeded;
        ExpectedOperationDuration = mission.ExpectedOperationDuration;
        // Only the priority's Id is copied; the list contracts carry a full
        // MissionPriorityContract instead.
        PriorityId = mission.PriorityId;
        ClosingReport = mission.ClosingReport;
        // Each entity value in minutes is converted to hours through ConvertMinutesToHours before
        // it is stored on the contract.
        MaxTimeFire = global::Common.DateTimeHelper.ConvertMinutesToHours(mission.MaxTimeFireInMinutes);
        MaxTimeUsar = global::Common.DateTimeHelper.ConvertMinutesToHours(mission.MaxTimeUsarInMinutes);
        MaxTimeEMS = global::Common.DateTimeHelper.ConvertMinutesToHours(mission.MaxTimeEMSInMinutes);
        MaxTimePolice = global::Common.DateTimeHelper.ConvertMinutesToHours(mission.MaxTimePoliceInMinutes);
        MaxTimeArmy = global::Common.DateTimeHelper.ConvertMinutesToHours(mission.MaxTimeArmyInMinutes);
        MaxTimeOther = global::Common.DateTimeHelper.ConvertMinutesToHours(mission.MaxTimeOtherInMinutes);
        MapAddress = mission.MapAddress;
        MapLatitude = mission.MapLatitude;
        ParentMissionId = mission.ParentMissionId;
        MapLongitude = mission.MapLongitude;
        ElsMissionType = mission.ElsMissionType;
    }

}
