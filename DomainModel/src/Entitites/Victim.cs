/*
 * Represents one victim within a mission. It holds identity and personal details, a triage
 * classification with history, assessment findings (ABCDE, physiology, silhouette, burns,
 * contamination, measures), hospital and transport data, and three separate map positions. Many
 * keys and navigations are hidden from Newtonsoft JSON, and several of them also carry
 * TakeoverIgnoreClone; ExternalId instead carries TemplateIgnoreClone. Class attributes mark the
 * entity for history logging, and OrderableProp exposes selected properties as sort options.
 * SetMapPosition is the only method, and it writes just the Map* trio and IsVisibleOnMap.
 */
using Attributes;
using PagedSort = global::Enums.PagedSort;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using Entitites;
using Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[LoggableHistoryEntity(LoggableHistoryEntityEnum.Victim)]
[Table(nameof(Victim))]
public class Victim : SitedEntity, IMapObjectEntity, IGeoLocalizableEntity, IMapVisibleEntity, IMapMarkerCustomizableEntity, IExternalTimestampEntity, IExternalIdEntity, IMissionPartEntity, IChangeableExternalIdEntity
{
    /// <summary>
    /// Number and NumberPrefix are separate columns, and only Number carries an OrderableProp sort
    /// option.
    /// </summary>
    [OrderableProp(PagedSort.VictimOrderOptions.Number)]
    public int Number { get; set; }
    public string NumberPrefix { get; set; }

    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string MedicalCardNumber { get; set; }
    /// <summary>
    /// DateOfBirth and Age are stored independently, and nothing in this class derives one from the
    /// other.
    /// </summary>
    public DateTime? DateOfBirth { get; set; }
    public int? Age { get; set; }
    public string LanguagesSpoken { get; set; }
    public string ContactPerson { get; set; }
    public string HomeAddress { get; set; }

    public string Notes { get; set; }

    public FileCategoryEnum? DocumentArchiveFileCategory { get; set; }
    public Guid? DocumentArchiveImageFileId { get; set; }

    /// <summary>
    /// Non-nullable, so every victim has a triage value, at least the enum's default.
    /// </summary>
    [OrderableProp(PagedSort.VictimOrderOptions.TriageEnum)]
    public VictimTriageEnum TriageEnum { get; set; }

    // For detailed description see TriageConstants.cs
    [OrderableProp(PagedSort.VictimOrderOptions.FoundAtDate)]
    public DateTime TriageDate { get; set; }

    /// <summary>
    /// Pairs with the CollectionPointTriage navigation by EF naming convention, and both stay out
    /// of JSON.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public Guid? CollectionPointTriageId { get; set; }
    /// <summary>
    /// Gets sets the possible triage point of the current injured person.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public VictimTriageLocation CollectionPointTriage { get; set; }


    public VictimTriagePhaseEnum? TriagePhaseEnum { get; set; }

    /// <summary>
    /// Gender, gender-age group and age group are three independent nullable enums; only
    /// GenderAgeEnum is a sort option.
    /// </summary>
    public GenderEnum? GenderEnum { get; set; }

    [OrderableProp(PagedSort.VictimOrderOptions.GenderAgeEnum)]
    public VictimGenderAgeEnum? GenderAgeEnum { get; set; }
    public VictimAgeEnum? AgeEnum { get; set; }

    // Alternative sector, if the reference has changed after triaging
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public Guid? SectorId { get; set; }

    /// <summary>
    /// Parameters, Sector and SectorId are all hidden from JSON and marked TakeoverIgnoreClone;
    /// SectorId pairs with Sector by naming convention.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public VictimParameters Parameters { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public OrganogramArea Sector { get; set; }

    /// <summary>
    /// Three coordinate sets coexist: FoundAt*, Current* and Map*. SetMapPosition writes only the
    /// Map* set, so the found-at and current positions change only through their own setters.
    /// </summary>
    public double? FoundAtMapLongitude { get; set; }
    public double? FoundAtMapLatitude { get; set; }

    [OrderableProp(PagedSort.VictimOrderOptions.FoundAtMapAddress)]
    public string FoundAtMapAddress { get; set; }

    public double? CurrentMapLongitude { get; set; }
    public double? CurrentMapLatitude { get; set; }
    public string CurrentMapAddress { get; set; }

    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public string MapAddress { get; set; }

    /// <summary>
    /// Also written by SetMapPosition, from the fourth component of the GeoLocation.
    /// </summary>
    public bool IsVisibleOnMap { get; set; }

    public string MapLinks { get; set; }
    /// <summary>
    /// A non-nullable double, so it reads 0 when never set.
    /// </summary>
    public double MarkerRotationAngle { get; set; }

    [OrderableProp(PagedSort.VictimOrderOptions.TimelineLocationSymbolEnum)]
    public TimelineLocationSymbolEnum? TimelineLocationSymbolEnum { get; set; }

    #region Assessment
    public bool RefusalOfAssistance { get; set; }
    public string OtherObservations { get; set; }
    /// <summary>
    /// Injuries and ExtendedProperties have no initializer, so they stay null unless they are
    /// loaded or assigned.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public IList<VictimInjuryPoint> Injuries { get; set; }
    /// <summary>
    /// The extended properties collection of the victim.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public IList<EntityExtendedProperty> ExtendedProperties { get; set; }

    #region ABCDE Assessment
    /// <summary>
    /// Five independent flags, one for each ABCDE letter; false cannot be told apart from not yet
    /// assessed.
    /// </summary>
    public bool IsAssessmentAirway { get; set; }
    public bool IsAssessmentBreathing { get; set; }
    public bool IsAssessmentCirculation { get; set; }
    public bool IsAssessmentDisability { get; set; }
    public bool IsAssessmentExposure { get; set; }
    #endregion

    #region Physiology Assessment
    /// <summary>
    /// Each physiology level is nullable, so any of them can be left unset.
    /// </summary>
    public VictimPainLevelEnum? PainLevelEnum { get; set; }
    public VictimEyeResponseLevelEnum? EyeResponseLevelEnum { get; set; }
    public VictimVerbalResponseLevelEnum? VerbalResponseLevelEnum { get; set; }
    public VictimMotorReponseLevelEnum? MotorReponseLevelEnum { get; set; }
    #endregion

    #region Quick Assessment (Silhouette)
    public VictimSilhouetteTypeEnum? SilhouetteTypeEnum { get; set; }
    public VictimSilhouettePartBurnedEnum? SilhouettePartBurnedEnum { get; set; }
    #endregion

    #region Assessment of burns
    /// <summary>
    /// Burn degrees are separate flags, so several can be true at once, for example 2A and 3
    /// together.
    /// </summary>
    public bool HasBurnsOfDegree1 { get; set; }
    public bool HasBurnsOfDegree2A { get; set; }
    public bool HasBurnsOfDegree2B { get; set; }
    public bool HasBurnsOfDegree3 { get; set; }
    public bool IsBurnBedNeeded { get; set; }
    #endregion

    #region Contaminations
    /// <summary>
    /// Contamination types are independent flags with free-text details, and the decontamination
    /// need is split into victim, vehicle and staff.
    /// </summary>
    public bool IsContaminationChemical { get; set; }
    public bool IsContaminationBiological { get; set; }
    public bool IsContaminationRadiation { get; set; }
    public bool IsContaminationNuclear { get; set; }
    public string ContaminationDetails { get; set; }
    public bool IsDecontaminationNeedForVictim { get; set; }
    public bool IsDecontaminationNeedForVehicle { get; set; }
    public bool IsDecontaminationNeedForStaff { get; set; }
    #endregion

    #region Measures
    public bool NeedsOxygen { get; set; }
    public bool IsMonitored { get; set; }
    public bool IsIntubated { get; set; }
    public bool IsVentilated { get; set; }
    public bool WasReanimated { get; set; }
    public bool IsPSNV { get; set; }
    public bool IsTransportReady { get; set; }
    #endregion

    public string Diagnose { get; set; }

    #region Hospital
    /// <summary>
    /// The key is named after the LandmarkObject type rather than the Hospital navigation it
    /// belongs to.
    /// </summary>
    public Guid? LandmarkObjectId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public LandmarkObject Hospital { get; set; }
    public string HospitalNotes { get; set; }
    /// <summary>
    /// Entry and exit dates are both nullable and are not checked against each other here.
    /// </summary>
    public DateTime? HospitalEntryDate { get; set; }
    public DateTime? HospitalExitDate { get; set; }
    #endregion

    #region Form 6
    public bool IsTracingServiceRecordKept { get; set; }
    #endregion

    public bool IsHospitalRegistrationRequired { get; set; }
    public bool IsMedicalRecordKept { get; set; }
    [OrderableProp(PagedSort.VictimOrderOptions.Destination)]
    public string Destination { get; set; }

    [OrderableProp(PagedSort.VictimOrderOptions.TransportTypeEnum)]
    public VictimTransportTypeEnum? TransportTypeEnum { get; set; }
    public VictimBodyPositionEnum? BodyPositionEnum { get; set; }

    public bool IsDoctorNeeded { get; set; }
    public bool IsICUNeeded { get; set; }
    public bool IsIsolationNeeded { get; set; }
    public bool IsReanimationNeeded { get; set; }

    /// <summary>
    /// Transport and doctor both reference MissionResource, so each needs its own key column:
    /// TransportResourceId and DoctorResourceId.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public Guid? TransportResourceId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public MissionResource TransportResource { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public Guid? DoctorResourceId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public MissionResource DoctorResource { get; set; }
    #endregion

    /// <summary>
    /// Nullable here, unlike SimulationMessage.MissionId, so a victim row may lack a mission link.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public Guid? MissionId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TakeoverIgnoreClone]
    public Mission Mission { get; set; }
    /// <summary>
    /// Triage and marker histories are separate JSON-hidden lists with no initializer.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public IList<VictimTriageHistory> VictimTriageHistory { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public IList<VictimMarkerHistory> VictimMarkerHistory { get; set; }

    #region IExternalIdEntity implementation
    /// <summary>
    /// Gets/sets the external id of this entity. 
    /// </summary>
    /// <remarks>
    /// The external id is used when synchronizing mission data with another system. 
    /// It allows to identify the original entity, which is useful when importing 
    /// mission data as a new mission.
    /// The external id is used to ensure entity uniqueness and prevents duplication.
    /// </remarks>
    [TemplateIgnoreClone]
    [StringLength(250)]
    public string ExternalId { get; set; }

    /// <summary>
    /// Not mapped. A saved change of ExternalId is kept only while this is true (set by
    /// VictimInputContract.FillEntity for a victim that has no external id yet).
    /// </summary>
    [NotMapped]
    public bool AllowExternalIdChange { get; set; }
    #endregion



    public DateTime? DeleteDate { get; set; }

    #region IExternalTimestampEntity implementation

    /// <summary>
    /// Gets/sets the external timestamp. 
    /// </summary>
    public DateTime ? ExternalTimestamp { get; set; }

    #endregion

    #region Rescue protocol

    /// <summary>
    /// Gets/sets the rescue protocol url.
    /// </summary>
    public string RescueProtocolUrl { get; set; }

    #endregion

    /// <summary>
    /// Gets the history of this entity.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public  IList<VictimHistory> VictimHistory { get; set; }

    /// <summary> 
    /// Gets the victim favourite for roles.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public  ICollection<VictimFavouriteForRole> FavouriteForRoles { get; set; }

    /// <summary>
    /// Capped at 256 characters, apart from the 250-character limit on ExternalId.
    /// </summary>
    [MaxLength(256)]
    public string TelemetryId { get; set; }

    /// <summary>
    /// Deconstructs the GeoLocation into longitude, latitude, address and visibility, and falls
    /// back to GeoLocation.Empty when it is null. Unlike SimulationMessage, which discards the
    /// fourth value, this method keeps it in IsVisibleOnMap.
    /// </summary>
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
    }
}
