/*
 * Full victim record: identity and personal details, triage, found-at and current positions,
 * injuries, assessment flags, pain and response levels, burns, contamination and decontamination,
 * treatment flags, and hospital and transport data. Validation covers only EnumValidator on most
 * enum fields, which passes null and rejects undefined numbers, and Range on the coordinates, so
 * this contract checks no other field. Members of MissionComponentRestApiContract are inherited.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Victim;

public class VictimRestApiContract : MissionComponentRestApiContract
{
    public int? Number { get; set; }
    public string NumberPrefix { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string MedicalCardNumber { get; set; }
    /// <summary>
    /// DateOfBirth and Age are independent, and the contract does not check that they agree.
    /// </summary>
    public DateTime? DateOfBirth { get; set; }
    public int? Age { get; set; }
    public string LanguagesSpoken { get; set; }
    public string ContactPerson { get; set; }
    public string HomeAddress { get; set; }
    public string Notes { get; set; }
    /// <summary>
    /// With System.Text.Json, byte[] travels as a Base64 string.
    /// </summary>
    public byte[] Image { get; set; }

    /// <summary>
    /// TriageEnum and TriageDate are independent nullable fields, so a triage value can arrive
    /// without a date.
    /// </summary>
    [EnumValidator]
    public VictimTriageEnum? TriageEnum { get; set; }

    public DateTime? TriageDate { get; set; }
    public VictimTriagePhaseEnum? TriagePhaseEnum { get; set; }
    public int? TriageLocationNumber { get; set; }

    /// <summary>
    /// GenderAgeEnum, GenderEnum and AgeEnum are separate optional enums, and each is validated on
    /// its own.
    /// </summary>
    [EnumValidator]
    public VictimGenderAgeEnum? GenderAgeEnum { get; set; }

    [EnumValidator]
    public GenderEnum? GenderEnum { get; set; }

    [EnumValidator]
    public VictimAgeEnum? AgeEnum { get; set; }

    /// <summary>
    /// SectorId and SectorExternalId name the sector by Guid or by external string id, and the
    /// contract requires neither.
    /// </summary>
    public Guid? SectorId { get; set; }
    public string SectorExternalId { get; set; }

    /// <summary>
    /// Range lets null through and is inclusive: -180 and 180 pass, while 180.5 fails; longitude is
    /// declared before latitude here.
    /// </summary>
    [Range(-180.0, 180.0)]
    public double? FoundAtMapLongitude { get; set; }

    [Range(-90.0, 90.0)]
    public double? FoundAtMapLatitude { get; set; }

    public string FoundAtMapAddress { get; set; }

    [Range(-180.0, 180.0)]
    public double? CurrentMapLongitude { get; set; }

    [Range(-90.0, 90.0)]
    public double? CurrentMapLatitude { get; set; }

    public string CurrentMapAddress { get; set; }

    public bool IsVisibleOnMap { get; set; }
    /// <summary>
    /// No range is applied, so any double is accepted.
    /// </summary>
    public double MarkerRotationAngle { get; set; }

    /// <summary>
    /// Each entry is an InjuryRestApiContract holding two short values.
    /// </summary>
    public List<InjuryRestApiContract> Injuries { get; set; }

    [EnumValidator]
    public TimelineLocationSymbolEnum? TimelineLocationSymbolEnum { get; set; }

    public bool RefusalOfAssistance { get; set; }
    public string OtherObservations { get; set; }

    public bool IsAssessmentAirway { get; set; }
    public bool IsAssessmentBreathing { get; set; }
    public bool IsAssessmentCirculation { get; set; }
    public bool IsAssessmentDisability { get; set; }
    public bool IsAssessmentExposure { get; set; }

    /// <summary>
    /// The pain level and the three response levels are each optional and are only checked for
    /// being a defined member.
    /// </summary>
    [EnumValidator]
    public VictimPainLevelEnum? PainLevelEnum { get; set; }

    [EnumValidator]
    public VictimEyeResponseLevelEnum? EyeResponseLevelEnum { get; set; }

    [EnumValidator]
    public VictimVerbalResponseLevelEnum? VerbalResponseLevelEnum { get; set; }

    [EnumValidator]
    public VictimMotorReponseLevelEnum? MotorReponseLevelEnum { get; set; }

    [EnumValidator]
    public VictimSilhouetteTypeEnum? SilhouetteTypeEnum { get; set; }

    public VictimSilhouettePartBurnedEnum? SilhouettePartBurnedSumEnum { get; set; }

    /// <summary>
    /// The burn degree flags are independent bools, so several can be true at once.
    /// </summary>
    public bool HasBurnsOfDegree1 { get; set; }
    public bool HasBurnsOfDegree2A { get; set; }
    public bool HasBurnsOfDegree2B { get; set; }
    public bool HasBurnsOfDegree3 { get; set; }
    public bool IsBurnBedNeeded { get; set; }

    public bool IsContaminationChemical { get; set; }
    public bool IsContaminationBiological { get; set; }
    public bool IsContaminationRadiation { get; set; }
    public bool IsContaminationNuclear { get; set; }
    public string ContaminationDetails { get; set; }

    /// <summary>
    /// Decontamination need is flagged separately for the victim, the vehicle and the staff.
    /// </summary>
    public bool IsDecontaminationNeedForVictim { get; set; }
    public bool IsDecontaminationNeedForVehicle { get; set; }
    public bool IsDecontaminationNeedForStaff { get; set; }

    public bool NeedsOxygen { get; set; }
    public bool IsMonitored { get; set; }
    public bool IsIntubated { get; set; }
    public bool IsVentilated { get; set; }
    public bool WasReanimated { get; set; }
    public bool IsPSNV { get; set; }
    public bool IsTransportReady { get; set; }

    public string Diagnose { get; set; }

    #region Hospital Data

    /// <summary>
    /// The hospital, the transport resource and the doctor resource each have a Guid field and an
    /// external string id field, as the sector does.
    /// </summary>
    public Guid? HospitalObjectId { get; set; }
    public string HospitalObjectExternalId { get; set; }
    public string HospitalNotes { get; set; }
    /// <summary>
    /// Entry and exit dates are not checked for order.
    /// </summary>
    public DateTime? HospitalEntryDate { get; set; }
    public DateTime? HospitalExitDate { get; set; }
    public bool IsTracingServiceRecordKept { get; set; }
    public bool IsHospitalRegistrationRequired { get; set; }
    public bool IsMedicalRecordKept { get; set; }

    [EnumValidator]
    public VictimTransportTypeEnum? TransportTypeEnum { get; set; }

    [EnumValidator]
    public VictimBodyPositionEnum? BodyPositionEnum { get; set; }

    public bool IsDoctorNeeded { get; set; }
    public bool IsICUNeeded { get; set; }
    public bool IsIsolationNeeded { get; set; }
    public bool IsReanimationNeeded { get; set; }

    public Guid? TransportResourceId { get; set; }
    public string TransportResourceExternalId { get; set; }

    public Guid? DoctorResourceId { get; set; }
    public string DoctorResourceExternalId { get; set; }

    #endregion

    public Guid? MissionId { get; set; }

    public DateTime? DeleteDate { get; set; }

    public string RescueProtocolUrl { get; set; }
    
    /// <summary>
    /// TelemetryId determines whether to use device position or external-provided position
    /// When set, device position takes priority; when null, external parameters are used
    /// </summary>
    public string TelemetryId { get; set; }
}
