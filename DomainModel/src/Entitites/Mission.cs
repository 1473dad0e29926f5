/*
 * Models a mission as a row of the Mission table, or a template of one when MissionCategory is one
 * of the two template categories. It holds alarm text, reporter and situation notes, address and
 * map position, per-service time limits, crisis and press-conference alarms, and lifecycle state.
 * IsDeleted and IsActive read only IsLocked and DeleteDate, and their setters discard any value.
 * SetAsElsDeleted and SetMapPosition change state whose setters are private. Foreign keys pair
 * with navigations to users, department stations, priority, district and a parent mission, and
 * collections hold messages, resources, share configurations, histories and child missions; most
 * of these are left out of Newtonsoft JSON.
 */
using PagedSort = global::Enums.PagedSort;
using Attributes;
using BraneMex.Enums;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.Messages;
using DomainModel.Enums;
using Entitites;
using Enums;
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace DomainModel.Entitites
{
    /// <summary>
    /// Mission or Missionstemplate that represents entire mission aka. crisis case
    /// </summary>
    [@Table("Mission")]
    [LoggableHistoryEntity(LoggableHistoryEntityEnum.Mission)]
    public class Mission : SitedEntity, IMapObjectEntity, IGeoLocalizableEntity, IMapVisibleEntity, IMapMarkerCustomizableEntity, IExternalIdEntity, IEntityWithUnmodifiableProperties, IExternalTimestampEntity, IChangeableExternalIdEntity, global::Common.Entities.Interfaces.IHistorySavable
    {
        /// <summary>
        /// An empty parameterless constructor, so a new Mission gets only the property
        /// initializers: an empty MissionEquipment list and IsElsBeingDeleted false. Every other
        /// collection stays null until assigned.
        /// </summary>
        public Mission()
        {
        }

        /// <summary>
        /// StringLength caps ExternalId at 250 characters, both for DataAnnotations validation and
        /// for the mapped column length.
        /// </summary>
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [StringLength(250)]
        public string ExternalId { get; set; }

        /// <summary>
        /// This property is only temporary!<br></br><br /> 
        /// Modification of ExternalId is only allowed if this is true
        ///</summary>
        [NotMapped]
        public bool AllowExternalIdChange { get; set; }

        [TemplateIgnoreClone]
        [OrderableProp(PagedSort.MissionOrderOptions.StartDate)]
        public DateTime StartDate { get; set; }

        [TemplateIgnoreClone]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Left out of JSON but still registered as a sort key through OrderableProp, like
        /// StartDate above.
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [OrderableProp(PagedSort.MissionOrderOptions.YearId)]
        public int? YearId { get; set; }

        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public int? GlobalYearId { get; set; }

        [TemplateIgnoreClone]
        public int? ExternalYear { get; set; }

        [TemplateIgnoreClone]
        public int? ExternalYearId { get; set; }      

        public string AlarmDefinition { get; set; }

        public string AlarmDetail { get; set; }

        public string AlarmKeyword { get; set; }

        public string Description { get; set; }

        public string DispatchNumber { get; set; }

        [TemplateIgnoreClone]
        public bool IsLocked { get; set; }

        [TemplateIgnoreClone]
        public DateTime? DeleteDate { get; set; }

        [TemplateIgnoreClone]
        public DateTime? LastOpenDate { get; set; }

        /// <summary>
        /// Derived only from DeleteDate, so any DeleteDate value, past or future, counts as
        /// deleted. NotMapped keeps it out of the database, and the empty private setter drops
        /// whatever is assigned.
        /// </summary>
        [NotMapped]
        public bool IsDeleted
        {
            get { return DeleteDate.HasValue; }
            private set
            { }
        }

        /// <summary>
        /// Marked as store-computed, so the ORM does not write it on insert or update. The getter
        /// still computes the value in memory, and the empty setter discards any value read back,
        /// so the object always reports the in-memory result.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public bool? IsActive
        {
            // Example: IsLocked false and DeleteDate null give true, while locking or setting any
            // DeleteDate gives false. Although the type is bool?, this getter never returns null.
            get { return !IsLocked && !DeleteDate.HasValue; }
            private set
            { }
        }

        /// <summary>
        /// DefaultValue is metadata only and does not assign the property. A new Mission holds the
        /// enum's zero value unless some code applies the attribute, and the same holds for the
        /// other DefaultValue attributes in this class.
        /// </summary>
        [TemplateIgnoreClone]
        [DefaultValue(MissionStateEnum.Active)]
        public MissionStateEnum MissionState { get; set; }

        public string ReporterContactPerson { get; set; }

        public string Contact { get; set; }

        public string SituationReported { get; set; }

        public string SituationObserved { get; set; }

        [DefaultValue(false)]
        public bool OperationIsChargeable { get; set; }

        public string RecordPayer { get; set; }

        public string MaterialNeeded { get; set; }

        public string ExpectedOperationDuration { get; set; }

        [DefaultValue(false)]
        public bool ClosingReport { get; set; }

        public int? MaxTimeFireInMinutes { get; set; }

        public int? MaxTimeUsarInMinutes { get; set; }

        public int? MaxTimeEMSInMinutes { get; set; }

        public int? MaxTimePoliceInMinutes { get; set; }

        public int? MaxTimeArmyInMinutes { get; set; }

        public int? MaxTimeOtherInMinutes { get; set; }

        public string Street { get; set; }

        public string StreetNumber { get; set; }

        public string PostCode { get; set; }

        public string City { get; set; }

        public string ObjectType { get; set; }

        [DefaultValue(MissionTypeEnum.Standard)]
        public MissionTypeEnum MissionType { get; set; }

        [DefaultValue(MissionCategoryEnum.Mission)]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public MissionCategoryEnum MissionCategory { get; set; }

        public bool IsVisibleOnMap { get; set; }

        public string MapLinks { get; set; }

        /// <summary>
        /// Longitude, latitude and address have private setters. Code outside this class sets them
        /// through SetMapPosition, which writes all three together with IsVisibleOnMap.
        /// </summary>
        public double? MapLongitude { get; private set; }

        public double? MapLatitude { get; private set; }

        public string MapAddress { get; private set; }

        public double MarkerRotationAngle { get; set; }

        public string AdditionalInformation { get; set; }

        public string ObjectName { get; set; }

        public string ObjectId { get; set; }              

        /// <summary>
        /// The foreign key for this link sits on the MissionEnforcementInformation side as its
        /// nullable MissionId.
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public MissionEnforcementInformation MissionEnforcementInformation { get; set; }

        /// <summary>
        /// The property is a non-nullable enum, so it always has a value and Required validation
        /// cannot fail on it.
        /// </summary>
        [Required]
        [DefaultValue(MissionShareStatusEnum.NotShared)]
        [TemplateIgnoreClone]        
        public MissionShareStatusEnum MissionShareStatus { get; set; }

        /// <summary>
        /// Transient: neither stored nor serialized, and kept apart from the mapped
        /// MainDepartmentStationId key.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public string MainDepartmentGuid { get; set; }

        /// <summary>
        /// FromRestApi and TakeOverFromRestApi live only in memory. NotMapped keeps them out of the
        /// table and JsonIgnore keeps them out of JSON, so they are false whenever a Mission is
        /// loaded or deserialized.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public bool FromRestApi { get; set; }

        [JsonIgnore]
        [NotMapped]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public bool TakeOverFromRestApi { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public byte[] MissionCreateRowVersion { get; set; }

        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public bool IsElsTakenover { get; set; }

        [JsonIgnore]
        [ForeignKey(nameof(Priority))]
        public Guid? PriorityId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public MissionPriority Priority { get; set; }

        [JsonIgnore]
        [ForeignKey(nameof(District))]
        public Guid? DistrictId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public District District { get; set; }

        /// <summary>
        /// The only Required foreign key on Mission, and a non-nullable Guid, so every mission row
        /// refers to a creator user.
        /// </summary>
        [JsonIgnore]
        [ForeignKey(nameof(CreatorUser))]
        [Required]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Guid CreatorUserId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public User CreatorUser { get; set; }

        /// <summary>
        /// Mission has three separate links to DepartmentStation: police organogram, main and
        /// creator department. Each one names its own key through ForeignKey, so the ORM can tell
        /// the relationships apart.
        /// </summary>
        [JsonIgnore]
        [ForeignKey(nameof(PoliceOrganogramDepartment))]
        public Guid? PoliceOrganogramDepartmentId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public DepartmentStation PoliceOrganogramDepartment { get; set; }

        [JsonIgnore]
        [ForeignKey(nameof(MainDepartmentStation))]
        public Guid? MainDepartmentStationId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public DepartmentStation MainDepartmentStation { get; set; }

        [JsonIgnore]
        [ForeignKey(nameof(CreatorDepartment))]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Guid? CreatorDepartmentId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public DepartmentStation CreatorDepartment { get; set; }

        /// <summary>
        /// This class never updates LockedByUserId, IsLocked and LockDate together; each one is set
        /// on its own.
        /// </summary>
        [JsonIgnore]
        [ForeignKey(nameof(LockedByUser))]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Guid? LockedByUserId { get; set; }  

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public User LockedByUser { get; set; }                     

        public CrisisAlarmEnum CrisisAlarmEnum { get; set; }

        public DateTime? CrisisAlarmDate { get; set; }

        public string PressConferenceAlarmLocation { get; set; }

        public DateTime? PressConferenceAlarmDate { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<Message> Messages { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<MissionShareConfiguration> MissionShareConfigurations { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<OrganogramArea> OrganogramAreas { get; set; }

        /// <summary>
        /// InverseProperty pairs this navigation with OrganogramArea.MissionAsOrganogramArea.
        /// Mission has more than one relationship to OrganogramArea, the OrganogramAreas collection
        /// being another, so the ORM needs this hint.
        /// </summary>
        [InverseProperty(nameof(OrganogramArea.MissionAsOrganogramArea))]
        public OrganogramArea MissionAsOrganogramArea { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<MissionResource> MissionResources { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<OrganogramTemplateMission> TemplateUsedMissions { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<DomainModel.Entitites.Crm.CrmTimelineEvent> TimelineEvents { get; set; }

        public DateTime? ExternalTimestamp { get; set; }

        public string Region { get; set; }

        public string Municipality { get; set; }
        public string Country { get; set; }
        public string County { get; set; }        

        /// <summary>
        /// Self-reference: ForeignKey names ParentMissionId as the key for ParentMission. A null
        /// ParentMissionId means the mission has no parent.
        /// </summary>
        [ForeignKey(nameof(ParentMissionId))]
        public Mission ParentMission {  get; set; }

        public Guid? ParentMissionId {  get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public List<DomainModel.Entitites.Crm.CrmShiftSchedule> CrmShiftSchedules { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public List<Mission> ChildMissions { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<ElsMissionTakeOverHistory> ElsMissionTakeOverHistories { get; set; }

        /// <summary>
        /// Unlike the other collections, this one starts as an empty list, so equipment can be
        /// added to a new Mission without a null check. It is also the only collection without
        /// JsonIgnore, so it appears in JSON output.
        /// </summary>
        public List<MissionEquipment> MissionEquipment { get; set; } = new List<MissionEquipment>();

        /// <summary>
        /// Has no setter and no initializer, so this class never fills it. A Mission built with the
        /// constructor has null here, and callers read whatever the ORM loads.
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public IList<MissionHistory> MissionHistories { get; }

        /// <summary>
        /// This field is obsolete and should not be used
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [Obsolete("This Field is Old and you should not use it anymore")]
        public bool IsElsBeingTakenover { get; set; }

        /// <summary>
        /// This field is to mark missions that are will be or were deleted so that you don't lose information from who deleted the misison
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public bool IsElsBeingDeleted { get; private set; } = false;

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public DateTime? TakeoverDate { get; set; }

        public bool HasEnforcementOrganogram { get; set; }

        /// <summary>
        /// This is Report Identification number (Referenční identifikační číslo)  - only for CommandX Console licenses
        /// </summary>
        public string RIC { get; set; }

        /// <summary>
        /// This property is only temporary!<br></br><br /> 
        /// Modification of unmodifiable properties is only allowed if this is true
        ///</summary>
        [NotMapped]
        public bool TemporarilyAllowModificationOfUnmodifiableProperties { get; set; }

        /// <summary>
        /// Neither stored nor serialized, so the text exists only on the instance it was set on.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public string HistoryInformation { get; set; }

        public DateTime? SimulationStartDate { get; set; }
        public int? SimulationDurationInHours { get; set; }

        [TemplateIgnoreClone]
        public DateTime? LockDate { get; set; }

        /// <summary>
        /// True when no entry from GetTypesRestrictedForShareMission has a Value equal to
        /// MissionType; an empty result from the helper yields true, since All is true on no
        /// elements. The value is recomputed on each read and never stored.
        /// </summary>
        [TemplateIgnoreClone]
        [NotMapped]
        public bool CanShare => MissionCategoryAndTypeHelper.GetTypesRestrictedForShareMission().All(x => !(x.Value == MissionType));

        [TemplateIgnoreClone]
        public string ConnectIdentifier { get; set; }

        [TemplateIgnoreClone]
        public AgentTypeEnum? AgentType { get; set; }

        [TemplateIgnoreClone]
        public ElsMissionTypeEnum? ElsMissionType { get; set; }

        /// <summary>
        /// Sets IsElsBeingDeleted and stamps DeleteDate with the current UTC time, which makes
        /// IsDeleted true and IsActive false. Because IsElsBeingDeleted has a private setter, only
        /// this method turns it on within the class. A second call overwrites DeleteDate with the
        /// newer time.
        /// </summary>
        public void SetAsElsDeleted()
        {
            IsElsBeingDeleted = true;
            DeleteDate = DateTime.UtcNow;
        }

        /// <summary>
        /// Deconstructs the GeoLocation into longitude, latitude, address and map visibility, in
        /// that order. A null argument falls back to GeoLocation.Empty, so all four fields are
        /// still overwritten.
        /// </summary>
        public void SetMapPosition(GeoLocation geoLocation)
        {
            (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = (geoLocation ?? GeoLocation.Empty);
        }

        /// <summary>
        /// Both MissionTemplate and OrganogramTemplate categories count as templates; any other
        /// category is a normal mission.
        /// </summary>
        public bool IsTemplate()
        {
            return MissionCategory == MissionCategoryEnum.MissionTemplate || MissionCategory == MissionCategoryEnum.OrganogramTemplate;
        }

        /// <summary>
        /// Builds a new array on each call, naming ExternalYear and ExternalYearId as the
        /// unmodifiable properties this entity reports through IEntityWithUnmodifiableProperties.
        /// </summary>
        public IEnumerable<string> GetNamesOfUnmodifiableProperties() => new[] { nameof(ExternalYear), nameof(ExternalYearId) };
    }
}
