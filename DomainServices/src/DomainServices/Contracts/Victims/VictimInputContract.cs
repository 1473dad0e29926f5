/*
 * Maps a victim between the Victim entity and this input contract in both directions. The entity
 * constructor copies the entity's stored values into the contract, renaming a few
 * (LandmarkObjectId becomes HospitalId, TriageEnum becomes Triage, BodyPositionEnum becomes
 * BodyPosition). FillEntity writes the contract back onto an existing entity, with defaults where
 * the entity needs a value, and ToEntity applies it to a new Victim. Location fields are written
 * last so the entity's map position follows the current coordinates. Attributes on some properties
 * tie them to the required-field checks and to the resolve and remove-value contracts the class
 * implements.
 */
using Attributes;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using Contracts.Administration.ExtendedProperties;
using DomainModel.Common;
using DomainModel.Entitites;
using Entitites;
using Enums;
using Interfaces.CommonServices;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Victims;

/// <summary>
/// Implements the resolve and remove-value contracts so the ResolveIfNotExists and RemoveValue
/// attributes below are read for this type.
/// </summary>
public class VictimInputContract : IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract
{
    /// <summary>
    /// Virtual so derived contracts can change how the id is exposed; FillEntity copies it onto the
    /// entity only when it has a value.
    /// </summary>
    public virtual Guid? Id { get; set; }
    public int? Number { get; set; }
    public string? NumberPrefix { get; set; }
    public DateTime? DeleteDate { get; set; }
    /// <summary>
    /// Must be present to pass validation, and ResolveIfNotExists links this id to the
    /// VictimTriageLocation resolve type.
    /// </summary>
    [Required]
    [ResolveIfNotExists(ResolveTypeEnum.VictimTriageLocation)]
    public Guid? CollectionPointTriageId { get; set; }
    /// <summary>
    /// Must be present: FillEntity reads Triage.Value, which throws InvalidOperationException when
    /// this is null.
    /// </summary>
    [Required]
    public VictimTriageEnum? Triage { get; set; }
    /// <summary>
    /// Marked required, yet FillEntity still falls back to the current UTC time when this is null.
    /// </summary>
    [Required]
    public DateTime? TriageDate { get; set; }
    public VictimTriagePhaseEnum? TriagePhaseEnum { get; set; }
    public GenderEnum? Gender { get; set; }
    public VictimTransportTypeEnum? TransportType { get; set; }
    public Guid? SectorId { get; set; }
    public TimelineLocationSymbolEnum? TimelineLocationSymbolEnum { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? MedicalCardNumber { get; set; }
    public VictimParametersContract? Parameters { get; set; }
    public bool RefusalOfAssistance { get; set; }
    public bool IsDoctorNeeded { get; set; }
    public bool IsIsolationNeeded { get; set; }
    public VictimBodyPositionEnum? BodyPosition { get; set; }
    public bool IsContaminationBiological { get; set; }
    public bool IsContaminationRadiation { get; set; }
    public bool IsContaminationChemical { get; set; }
    public bool IsBurnBedNeeded { get; set; }
    public string? ContaminationDetails { get; set; }
    /// <summary>
    /// Resource, Staff and NeedsOxygen start false; of these, only NeedsOxygen is copied to or from
    /// the entity below.
    /// </summary>
    public bool Resource { get; set; } = false;
    public bool Staff { get; set; } = false;
    public bool NeedsOxygen { get; set; } = false;
    public bool IsMonitored { get; set; }
    public bool IsVentilated { get; set; }
    public bool IsIntubated { get; set; }
    public bool IsReanimationNeeded { get; set; }
    public string? OtherObservations { get; set; }
    public string? Diagnose { get; set; }
    public string? LanguagesSpoken { get; set; }
    public string? ContactPerson { get; set; }
    public bool IsTracingServiceRecordKept { get; set; }
    public bool IsHospitalRegistrationRequired { get; set; }
    public bool IsMedicalRecordKept { get; set; }
    public string? Notes { get; set; }
    /// <summary>
    /// Maps to the entity's LandmarkObjectId, and ResolveIfNotExists links it to the LandmarkObject
    /// resolve type.
    /// </summary>
    [ResolveIfNotExists(ResolveTypeEnum.LandmarkObject)]
    public Guid? HospitalId { get; set; }
    public string? Destination { get; set; }
    public Guid? TransportResourceId { get; set; }
    public Guid? DoctorResourceId { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public int? Age { get; set; }
    /// <summary>
    /// Marked RemoveValue for the IRemovePropertyValueContract handling; in FillEntity this value
    /// also decides whether an external id change is allowed.
    /// </summary>
    [RemoveValue]
    public string? ExternalId { get; set; }
    public string? HomeAddress { get; set; }
    public string? HospitalNotes { get; set; }
    public VictimGenderAgeEnum? GenderAgeEnum { get; set; }
    public VictimAgeEnum? AgeEnum { get; set; }
    public double? FoundAtMapLongitude { get; set; }
    public double? FoundAtMapLatitude { get; set; }
    public string? FoundAtMapAddress { get; set; }
    public double? CurrentMapLatitude { get; set; }
    public double? CurrentMapLongitude { get; set; }
    public string? CurrentMapAddress { get; set; }
    /// <summary>
    /// Filled from the entity, but FillEntity does not write these three back; the entity's map
    /// position is instead set from the current coordinates.
    /// </summary>
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public string? MapAddress { get; set; }
    public bool IsVisibleOnMap { get; set; }
    public double MarkerRotationAngle { get; set; }
    public bool IsAssessmentAirway { get; set; }
    public bool IsAssessmentBreathing { get; set; }
    public bool IsAssessmentCirculation { get; set; }
    public bool IsAssessmentDisability { get; set; }
    public bool IsAssessmentExposure { get; set; }
    public VictimPainLevelEnum? PainLevelEnum { get; set; }
    public VictimEyeResponseLevelEnum? EyeResponseLevelEnum { get; set; }
    public VictimVerbalResponseLevelEnum? VerbalResponseLevelEnum { get; set; }
    public VictimMotorReponseLevelEnum? MotorReponseLevelEnum { get; set; }
    public VictimSilhouetteTypeEnum? SilhouetteTypeEnum { get; set; }
    public VictimSilhouettePartBurnedEnum? SilhouettePartBurnedSumEnum { get; set; }
    public bool HasBurnsOfDegree1 { get; set; }
    public bool HasBurnsOfDegree2A { get; set; }
    public bool HasBurnsOfDegree2B { get; set; }
    public bool HasBurnsOfDegree3 { get; set; }
    public bool IsDecontaminationNeedForVictim { get; set; }
    public bool IsDecontaminationNeedForVehicle { get; set; }
    public bool IsDecontaminationNeedForStaff { get; set; }
    public bool WasReanimated { get; set; }
    public bool IsPSNV { get; set; }
    public bool IsTransportReady { get; set; }
    public DateTime? HospitalEntryDate { get; set; }
    public DateTime? HospitalExitDate { get; set; }
    public bool IsICUNeeded { get; set; }
    /// <summary>
    /// Starts empty so a default-constructed contract never has a null injury list.
    /// </summary>
    public List<VictimInjuryPointContract> Injuries { get; set; } = new();
    public bool IsContaminationNuclear { get; set; }
    public Guid? DocumentArchiveImageFileId { get; set; }
    public FileCategoryEnum? DocumentArchiveFileCategory { get; set; }
    /// <summary>
    /// Starts empty, like Injuries, so callers can enumerate it without a null check.
    /// </summary>
    public List<EntityExtendedPropertyContract> ExtendedProperties { get; set; } = new();
    public DateTime? ExternalTimestamp { get; set; }
    public string? RescueProtocolUrl { get; set; }
    public string? TelemetryId { get; set; }
    public VictimInputContract()
    {
    }

    /// <summary>
    /// Builds the contract from a stored victim. Victim.Injuries and Victim.ExtendedProperties must
    /// not be null, since Select on null throws. Resource and Staff are not read from the entity
    /// and stay false.
    /// </summary>
    public VictimInputContract(Victim victim)
    {
        Id = victim.Id;
        // Only the X and Y of each injury point are carried over.
        Injuries = victim.Injuries.Select(x => new VictimInjuryPointContract { X = x.X, Y = x.Y }).ToList();
        // Each extended property flattens its property definition (id, name, possible values)
        // together with the stored value; every p.Property must be non-null.
        ExtendedProperties = victim.ExtendedProperties.Select(p => new EntityExtendedPropertyContract()
        {
            PropertyId = p.Property.Id,
            Name = p.Property.Name,
            PossibleValues = p.Property.PossibleValues,
            Value = p.Value,
        }).ToList();
        Age = victim.Age;
        BodyPosition = victim.BodyPositionEnum;
        ContactPerson = victim.ContactPerson;
        ContaminationDetails = victim.ContaminationDetails;
        DateOfBirth = victim.DateOfBirth;
        Diagnose = victim.Diagnose;
        IsDoctorNeeded = victim.IsDoctorNeeded;
        DeleteDate = victim.DeleteDate;
        // A parameters contract is always created, even when victim.Parameters is null; in that
        // case all seven vitals come out null instead of the contract being null.
        Parameters = new VictimParametersContract()
        {
            BloodSugar = victim.Parameters?.BloodSugar,
            HBlutdruck = victim.Parameters?.HBlutdruck,
            LBlutdruck = victim.Parameters?.LBlutdruck,
            OxygenSaturation = victim.Parameters?.OxygenSaturation,
            Pulse = victim.Parameters?.Pulse,
            RespiratoryRate = victim.Parameters?.RespiratoryRate,
            Temperature = victim.Parameters?.Temperature
        };
        IsICUNeeded = victim.IsICUNeeded;
        DoctorResourceId = victim.DoctorResourceId;
        FirstName = victim.FirstName;
        Gender = victim.GenderEnum;
        GenderAgeEnum = victim.GenderAgeEnum;
        // The entity keeps the hospital as a landmark object id; FillEntity maps it back the same
        // way.
        HospitalId = victim.LandmarkObjectId;
        Destination = victim.Destination;
        IsHospitalRegistrationRequired = victim.IsHospitalRegistrationRequired;
        IsIntubated = victim.IsIntubated;
        IsIsolationNeeded = victim.IsIsolationNeeded;
        LastName = victim.LastName;
        TimelineLocationSymbolEnum = victim.TimelineLocationSymbolEnum;
        MedicalCardNumber = victim.MedicalCardNumber;
        IsMedicalRecordKept = victim.IsMedicalRecordKept;
        IsMonitored = victim.IsMonitored;
        WasReanimated = victim.WasReanimated;
        IsPSNV = victim.IsPSNV;
        IsTransportReady = victim.IsTransportReady;
        LanguagesSpoken = victim.LanguagesSpoken;
        HomeAddress = victim.HomeAddress;
        Notes = victim.Notes;
        Number = victim.Number;
        NumberPrefix = victim.NumberPrefix;
        OtherObservations = victim.OtherObservations;
        NeedsOxygen = victim.NeedsOxygen;
        IsReanimationNeeded = victim.IsReanimationNeeded;
        RefusalOfAssistance = victim.RefusalOfAssistance;
        SectorId = victim.SectorId;
        IsTracingServiceRecordKept = victim.IsTracingServiceRecordKept;
        TransportType = victim.TransportTypeEnum;
        TransportResourceId = victim.TransportResourceId;
        Triage = victim.TriageEnum;
        CollectionPointTriageId = victim.CollectionPointTriageId;
        TriageDate = victim.TriageDate;
        IsVentilated = victim.IsVentilated;
        ExternalId = victim.ExternalId;
        MapLatitude = victim.MapLatitude;
        MapLongitude = victim.MapLongitude;
        MapAddress = victim.MapAddress;
        CurrentMapAddress = victim.CurrentMapAddress;
        CurrentMapLatitude = victim.CurrentMapLatitude;
        CurrentMapLongitude = victim.CurrentMapLongitude;
        FoundAtMapAddress = victim.FoundAtMapAddress;
        FoundAtMapLatitude = victim.FoundAtMapLatitude;
        FoundAtMapLongitude = victim.FoundAtMapLongitude;
        HospitalEntryDate = victim.HospitalEntryDate;
        HospitalExitDate = victim.HospitalExitDate;
        SilhouettePartBurnedSumEnum = victim.SilhouettePartBurnedEnum;
        SilhouetteTypeEnum = victim.SilhouetteTypeEnum;
        IsBurnBedNeeded = victim.IsBurnBedNeeded;
        HasBurnsOfDegree1 = victim.HasBurnsOfDegree1;
        HasBurnsOfDegree2A = victim.HasBurnsOfDegree2A;
        HasBurnsOfDegree2B = victim.HasBurnsOfDegree2B;
        HasBurnsOfDegree3 = victim.HasBurnsOfDegree3;
        IsDecontaminationNeedForStaff = victim.IsDecontaminationNeedForStaff;
        IsDecontaminationNeedForVehicle = victim.IsDecontaminationNeedForVehicle;
        IsDecontaminationNeedForVictim = victim.IsDecontaminationNeedForVictim;
        IsContaminationChemical = victim.IsContaminationChemical;
        IsContaminationBiological = victim.IsContaminationBiological;
        IsContaminationRadiation = victim.IsContaminationRadiation;
        IsContaminationChemical = victim.IsContaminationChemical;
        IsContaminationNuclear = victim.IsContaminationNuclear;
        IsAssessmentAirway = victim.IsAssessmentAirway;
        IsAssessmentBreathing = victim.IsAssessmentBreathing;
        IsAssessmentCirculation = victim.IsAssessmentCirculation;
        IsAssessmentDisability = victim.IsAssessmentDisability;
        IsAssessmentExposure = victim.IsAssessmentExposure;
        PainLevelEnum = victim.PainLevelEnum;
        EyeResponseLevelEnum = victim.EyeResponseLevelEnum;
        VerbalResponseLevelEnum = victim.VerbalResponseLevelEnum;
        MotorReponseLevelEnum = victim.MotorReponseLevelEnum;
        DocumentArchiveFileCategory = victim.DocumentArchiveFileCategory;
        DocumentArchiveImageFileId = victim.DocumentArchiveImageFileId;
        TelemetryId = victim.TelemetryId;
        HospitalNotes = victim.HospitalNotes;
        TriagePhaseEnum = victim.TriagePhaseEnum;
        AgeEnum = victim.AgeEnum;
        MarkerRotationAngle = victim.MarkerRotationAngle;
        IsVisibleOnMap = victim.IsVisibleOnMap;
        RescueProtocolUrl = victim.RescueProtocolUrl;
        ExternalTimestamp = victim.ExternalTimestamp;
    }

    /// <summary>
    /// Writes the contract onto an existing entity. It overwrites scalar fields even when they are
    /// null, applies defaults for Number and TriageDate, and leaves Injuries and ExtendedProperties
    /// on the entity untouched. Virtual so derived contracts can extend it; ToEntity uses this
    /// method, so an override changes both paths.
    /// </summary>
    public virtual void FillEntity(Victim entity)
    {
        entity.Age = Age;
        entity.BodyPositionEnum = BodyPosition;
        entity.IsBurnBedNeeded = IsBurnBedNeeded;
        entity.ContactPerson = ContactPerson;
        entity.ContaminationDetails = ContaminationDetails;
        entity.DateOfBirth = DateOfBirth;
        entity.Diagnose = Diagnose;
        entity.DeleteDate = DeleteDate;
        // Creates the entity's parameters only when it has none, then overwrites every vital. A
        // null contract Parameters therefore clears all seven vitals to null rather than keeping
        // the old ones.
        entity.Parameters ??= new VictimParameters();
        entity.Parameters.BloodSugar = Parameters?.BloodSugar;
        entity.Parameters.HBlutdruck = Parameters?.HBlutdruck;
        entity.Parameters.LBlutdruck = Parameters?.LBlutdruck;
        entity.Parameters.OxygenSaturation = Parameters?.OxygenSaturation;
        entity.Parameters.Pulse = Parameters?.Pulse;
        entity.Parameters.RespiratoryRate = Parameters?.RespiratoryRate;
        entity.Parameters.Temperature = Parameters?.Temperature;
        entity.IsDoctorNeeded = IsDoctorNeeded;
        entity.DoctorResourceId = DoctorResourceId;
        entity.FirstName = FirstName;
        entity.GenderEnum = Gender;
        entity.LandmarkObjectId = HospitalId;
        entity.IsHospitalRegistrationRequired = IsHospitalRegistrationRequired;
        entity.IsIntubated = IsIntubated;
        entity.IsIsolationNeeded = IsIsolationNeeded;
        entity.LastName = LastName;
        entity.TimelineLocationSymbolEnum = TimelineLocationSymbolEnum;
        entity.MedicalCardNumber = MedicalCardNumber;
        entity.IsMedicalRecordKept = IsMedicalRecordKept;
        entity.IsMonitored = IsMonitored;
        entity.LanguagesSpoken = LanguagesSpoken;
        entity.Notes = Notes;
        // A missing number becomes 0 on the entity; for example, Number null stores 0, while
        // Number 12 stores 12.
        entity.Number = Number ?? default;
        entity.NumberPrefix = NumberPrefix;
        entity.OtherObservations = OtherObservations;
        entity.NeedsOxygen = NeedsOxygen;
        entity.IsReanimationNeeded = IsReanimationNeeded;
        entity.RefusalOfAssistance = RefusalOfAssistance;
        entity.SectorId = SectorId;
        entity.IsTracingServiceRecordKept = IsTracingServiceRecordKept;
        entity.TransportTypeEnum = TransportType;
        entity.TransportResourceId = TransportResourceId;
        // Precondition: Triage must be set, otherwise .Value throws before any later field is
        // written, leaving the entity partly updated.
        entity.TriageEnum = Triage.Value;
        entity.CollectionPointTriageId = CollectionPointTriageId;
        // A missing triage date falls back to the moment of the fill, in UTC.
        entity.TriageDate = TriageDate ?? DateTime.UtcNow;
        entity.IsVentilated = IsVentilated;
        // Saving keeps a stored external id (DataEntitiesContext); one is set where none is stored yet.
        entity.AllowExternalIdChange = string.IsNullOrEmpty(entity.ExternalId);
        // Must follow the flag line above, so the flag tests the id already stored rather than the
        // incoming one; an entity with no stored id lets this value through.
        entity.ExternalId = ExternalId; ;
        entity.HomeAddress = HomeAddress;
        entity.HospitalNotes = HospitalNotes;
        entity.GenderAgeEnum = GenderAgeEnum;
        entity.AgeEnum = AgeEnum;

        entity.IsVisibleOnMap = IsVisibleOnMap;
        entity.MarkerRotationAngle = MarkerRotationAngle;

        entity.IsAssessmentAirway = IsAssessmentAirway;
        entity.IsAssessmentBreathing = IsAssessmentBreathing;
        entity.IsAssessmentCirculation = IsAssessmentCirculation;
        entity.IsAssessmentDisability = IsAssessmentDisability;
        entity.IsAssessmentExposure = IsAssessmentExposure;

        entity.PainLevelEnum = PainLevelEnum;
        entity.EyeResponseLevelEnum = EyeResponseLevelEnum;
        entity.VerbalResponseLevelEnum = VerbalResponseLevelEnum;
        entity.MotorReponseLevelEnum = MotorReponseLevelEnum;

        entity.SilhouetteTypeEnum = SilhouetteTypeEnum;
        entity.SilhouettePartBurnedEnum = SilhouettePartBurnedSumEnum;
        entity.HasBurnsOfDegree1 = HasBurnsOfDegree1;
        entity.HasBurnsOfDegree2A = HasBurnsOfDegree2A;
        entity.HasBurnsOfDegree2B = HasBurnsOfDegree2B;
        entity.HasBurnsOfDegree3 = HasBurnsOfDegree3;

        entity.WasReanimated = WasReanimated;
        entity.IsPSNV = IsPSNV;
        entity.IsTransportReady = IsTransportReady;
        entity.HospitalEntryDate = HospitalEntryDate;
        entity.HospitalExitDate = HospitalExitDate;
        entity.IsICUNeeded = IsICUNeeded;

        entity.IsContaminationBiological = IsContaminationBiological;
        entity.IsContaminationChemical = IsContaminationChemical;
        entity.IsContaminationNuclear = IsContaminationNuclear;
        entity.IsContaminationRadiation = IsContaminationRadiation;
        entity.IsDecontaminationNeedForVictim = IsDecontaminationNeedForVictim;
        entity.IsDecontaminationNeedForVehicle = IsDecontaminationNeedForVehicle;
        entity.IsDecontaminationNeedForStaff = IsDecontaminationNeedForStaff;

        entity.HospitalEntryDate = HospitalEntryDate;
        entity.HospitalExitDate = HospitalExitDate;
        entity.IsICUNeeded = IsICUNeeded;

        entity.DocumentArchiveImageFileId = DocumentArchiveImageFileId;
        entity.DocumentArchiveFileCategory = DocumentArchiveFileCategory;
        entity.TriagePhaseEnum = TriagePhaseEnum;
        entity.ExternalTimestamp = ExternalTimestamp;
        entity.RescueProtocolUrl = RescueProtocolUrl;
        entity.Destination = Destination;
        entity.TelemetryId = TelemetryId;

        // Runs after the other fields, so the map position derived from the current location is
        // the last position-related write.
        SetLocationFields(entity);

        // A null Id leaves the entity's own id unchanged, which is how a new entity from ToEntity
        // keeps its default id.
        if (Id is {})
        {
            entity.Id = Id.Value;
        }
    }

    /// <summary>
    /// Copies the found-at and current coordinates and addresses, then derives the map position
    /// from the current ones. GeoLocation takes longitude first, then latitude, then address.
    /// </summary>
    private void SetLocationFields(Victim entity)
    {
        entity.FoundAtMapLatitude = FoundAtMapLatitude;
        entity.FoundAtMapLongitude = FoundAtMapLongitude;
        entity.FoundAtMapAddress = FoundAtMapAddress;
        entity.CurrentMapLatitude = CurrentMapLatitude;
        entity.CurrentMapLongitude = CurrentMapLongitude;
        entity.CurrentMapAddress = CurrentMapAddress;
        entity.SetMapPosition(new GeoLocation(CurrentMapLongitude, CurrentMapLatitude, CurrentMapAddress));
    }
    /// <summary>
    /// Builds a fresh Victim and fills it through FillEntity, so an override of FillEntity also
    /// shapes the result here.
    /// </summary>
    public virtual Victim ToEntity()
    {
        var entity = new Victim();
        FillEntity(entity);
        return entity;
    }
}
