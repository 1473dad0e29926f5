/*
 * Flattens one Victim into a report object. The constructor copies the victim's triage, treatment,
 * assessment, burn, contamination, map, hospital and transport data into settable properties. The
 * injury and extended-property collections are snapshotted into new lists, while every other value
 * is assigned as is. A few source members arrive under different names, and several properties,
 * such as the AsString fields and IsPSNV, are never filled by that constructor and keep their
 * defaults unless a caller sets them.
 */
using Common.Enums.EntityEnums;

using Entitites;

using DomainModel.Entitites;

namespace Dto.Reports
{
    /// <summary>
    /// The parameterless constructor leaves every property at its default, while the Victim
    /// constructor fills most of them.
    /// </summary>
    public class VictimDetailsReportDto : BaseReportDto
    {
        /// <summary>
        /// Leaves Injuries and ExtendedProperties null, so code reading them must allow for that on
        /// instances built this way.
        /// </summary>
        public VictimDetailsReportDto()
        { }

        /// <summary>
        /// Reads victim's members directly, so victim must be non-null. Injuries and
        /// ExtendedProperties on it must be non-null too, because ToList throws on a null source.
        /// </summary>
        public VictimDetailsReportDto(Victim victim)
        {
            Id = victim.Id;
            // ToList makes a new list, so adding or removing items here does not change the
            // victim's collection, though the items themselves are shared.
            Injuries = victim.Injuries.ToList();
            // Snapshot taken the same way as Injuries.
            ExtendedProperties = victim.ExtendedProperties.ToList();
            Age = victim.Age;
            // One of several renamed mappings: BodyPositionEnum becomes BodyPosition, like
            // GenderEnum to Gender, TransportTypeEnum to TransportType and TriageEnum to Triage.
            BodyPosition = victim.BodyPositionEnum;
            ContactPerson = victim.ContactPerson;
            ContaminationDetails = victim.ContaminationDetails;
            DateOfBirth = victim.DateOfBirth;
            Diagnose = victim.Diagnose;
            IsDoctorNeeded = victim.IsDoctorNeeded;
            // Assigned as is from the victim, with no copy made here.
            Parameters = victim.Parameters;
            IsICUNeeded = victim.IsICUNeeded;
            DoctorResourceId = victim.DoctorResourceId;
            FirstName = victim.FirstName;
            Gender = victim.GenderEnum;
            GenderAgeEnum = victim.GenderAgeEnum;
            // HospitalId is taken from the victim's LandmarkObjectId, not from a member named
            // HospitalId.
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
            // Only the enum is copied. TransportTypeAsString is not filled here.
            TransportType = victim.TransportTypeEnum;
            TransportResourceId = victim.TransportResourceId;
            Triage = victim.TriageEnum;
            // CollectionPointTriage is copied separately from Triage, so the two values may
            // differ.
            CollectionPointTriage = victim.CollectionPointTriage;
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
            // The victim's SilhouettePartBurnedEnum is stored under the name
            // SilhouettePartBurnedSumEnum.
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
            IsContaminationNuclear=victim.IsContaminationNuclear;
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
            // TelemetryId is copied as a string with no lookup.
            TelemetryId= victim.TelemetryId;
            HospitalNotes = victim.HospitalNotes;
            TriagePhaseEnum = victim.TriagePhaseEnum;
            AgeEnum = victim.AgeEnum;
            MarkerRotationAngle = victim.MarkerRotationAngle;
            // The whole MissionResource object is assigned, alongside its TransportResourceId.
            TransportResource = victim.TransportResource;
        }
        #region Properties

        /// <summary>
        /// Virtual and nullable, so a report built with the parameterless constructor has a null
        /// Id.
        /// </summary>
        public virtual Guid? Id { get; set; }
        public int? Number { get; set; }
        public string NumberPrefix { get; set; }


        /// <summary>
        /// Collection-point triage, held separately from the plain Triage enum below.
        /// </summary>
        public VictimTriageLocation CollectionPointTriage { get; set; }
        public VictimTriageEnum Triage { get; set; }
        public DateTime? TriageDate { get; set; }
        public VictimTriagePhaseEnum? TriagePhaseEnum { get; set; }
        public GenderEnum? Gender { get; set; }
        public VictimTransportTypeEnum? TransportType { get; set; }
        /// <summary>
        /// The Victim constructor does not fill this property, nor GenderAsString,
        /// GenderAgeEnumAsString or AgeAsString, so they stay null unless set afterwards.
        /// </summary>
        public string TransportTypeAsString { get; set; }
        public Guid? SectorId { get; set; }

        public TimelineLocationSymbolEnum? TimelineLocationSymbolEnum { get; set; }

        #region PersonalInformation

        public string FirstName { get; set; }

        public string LastName { get; set; }
        public string MedicalCardNumber { get; set; }

        #endregion PersonalInformation
        public VictimParameters Parameters { get; set; }
        public bool RefusalOfAssistance { get; set; }
        /// <summary>
        /// Null after the parameterless constructor. With the Victim constructor it holds a list
        /// independent of the victim's collection.
        /// </summary>
        public List<VictimInjuryPoint> Injuries { get; set; }
        public List<EntityExtendedProperty> ExtendedProperties { get; set; }
        #region TreatementInformation

        public bool IsDoctorNeeded { get; set; }
        public bool IsIsolationNeeded { get; set; }
        public VictimBodyPositionEnum? BodyPosition { get; set; }
        public bool IsContaminationBiological { get; set; }
        public bool IsContaminationRadiation { get; set; }
        public bool IsContaminationChemical { get; set; }
        public bool IsBurnBedNeeded { get; set; }
        public string ContaminationDetails { get; set; }
        /// <summary>
        /// Resource and Staff are not assigned by the Victim constructor and stay false.
        /// </summary>
        public bool Resource { get; set; }
        public bool Staff { get; set; }
        public bool NeedsOxygen { get; set; }
        public bool IsMonitored { get; set; }
        public bool IsVentilated { get; set; }
        public bool IsIntubated { get; set; }
        public bool IsReanimationNeeded { get; set; }
        public string OtherObservations { get; set; }
        public string Diagnose { get; set; }

        #endregion TreatementInformation

        #region Notes

        public string LanguagesSpoken { get; set; }
        public string ContactPerson { get; set; }
        public bool IsTracingServiceRecordKept { get; set; }
        public bool IsHospitalRegistrationRequired { get; set; }
        public bool IsMedicalRecordKept { get; set; }
        public string Notes { get; set; }

        #endregion Notes

        #region TransportInformations        

        /// <summary>
        /// Filled from the victim's LandmarkObjectId.
        /// </summary>
        public Guid? HospitalId { get; set; }
        public string Destination { get; set; }
        public Guid? TransportResourceId { get; set; }
        public Guid? DoctorResourceId { get; set; }
       
        #endregion TransportInformations

        public DateTime? DateOfBirth { get; set; }

        public int? Age { get; set; }
        public string ExternalId { get; set; }
        public string HomeAddress { get; set; }
        public string HospitalNotes { get; set; }
        public VictimGenderAgeEnum? GenderAgeEnum { get; set; }
        /// <summary>
        /// Null after either constructor; only the GenderEnum value is copied into Gender.
        /// </summary>
        public string GenderAsString { get; set; }
        public string GenderAgeEnumAsString { get; set; }
        public VictimAgeEnum? AgeEnum { get; set; }
        /// <summary>
        /// Null after either constructor, while AgeEnum and the numeric Age are copied from the
        /// victim.
        /// </summary>
        public string AgeAsString { get; set; }
        #region Map 

        public double? FoundAtMapLongitude { get; set; }
        public double? FoundAtMapLatitude { get; set; }
        public string FoundAtMapAddress { get; set; }

        public double? CurrentMapLatitude { get; set; }
        public double? CurrentMapLongitude { get; set; }
        public string CurrentMapAddress { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        /// <summary>
        /// Not assigned by the Victim constructor, so it stays false even when coordinates are
        /// present.
        /// </summary>
        public bool IsVisibleOnMap { get; set; }
        public double MarkerRotationAngle { get; set; }
        #endregion Map
        #region Resource Information
        /// <summary>
        /// Holds the victim's MissionResource object itself, not only its identifier.
        /// </summary>
        public MissionResource TransportResource { get; set; }
        #endregion
        #region Assessment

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
        /// <summary>
        /// Receives the victim's SilhouettePartBurnedEnum in the Victim constructor.
        /// </summary>
        public VictimSilhouettePartBurnedEnum? SilhouettePartBurnedSumEnum { get; set; }
        public bool HasBurnsOfDegree1 { get; set; }
        public bool HasBurnsOfDegree2A { get; set; }
        public bool HasBurnsOfDegree2B { get; set; }
        public bool HasBurnsOfDegree3 { get; set; }

        public bool IsDecontaminationNeedForVictim { get; set; }
        public bool IsDecontaminationNeedForVehicle { get; set; }
        public bool IsDecontaminationNeedForStaff { get; set; }
        public bool WasReanimated { get; set; }
        /// <summary>
        /// Not assigned by the Victim constructor and stays false.
        /// </summary>
        public bool IsPSNV { get; set; }
        public DateTime? HospitalEntryDate { get; set; }
        public DateTime? HospitalExitDate { get; set; }
        public bool IsICUNeeded { get; set; }
        public bool IsContaminationNuclear { get; set; }
        #endregion

        public Guid? DocumentArchiveImageFileId { get; set; }
        public FileCategoryEnum? DocumentArchiveFileCategory { get; set; }


        /// <summary>
        /// ExternalTimestamp and RescueProtocolUrl are not filled by the Victim constructor and
        /// stay null.
        /// </summary>
        public DateTime? ExternalTimestamp { get; set; }

        public string? RescueProtocolUrl { get; set; }
        public string TelemetryId { get; set; }

        #endregion Properties
    }
}
