/*
 * Carries mission data to and from the Mission entity. FromEntity copies an entity into a new
 * contract, and ToEntity builds a new entity from the contract's properties. Most properties map
 * one-to-one by name. District, however, travels only as the district's name, from the entity to
 * the contract. The three map properties reach the entity through SetMapPosition rather than
 * direct assignment. Seven identifier properties carry ResolveIfNotExists attributes naming the
 * kind of record they point to, three carry RemoveValue, and the class implements
 * IResolveNoneExistsDependenciesContract and IRemovePropertyValueContract.
 */
using Attributes;

using Common.Enums.EntityEnums;

using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Enums;

using Enums;

using Interfaces.CommonServices;

namespace Dto.Missions
{
    /// <summary>
    /// The two interfaces go with the attributes placed on the properties below: ResolveIfNotExists
    /// on the seven identifiers and RemoveValue on ExternalId, YearId and GlobalYearId. Adding or
    /// dropping one of those attributes changes which properties carry such a marker.
    /// </summary>
    public class AddEditIntialMissionContract : IResolveNoneExistsDependenciesContract,IRemovePropertyValueContract
    {
        /// <summary>
        /// Starts false, and FromEntity overwrites it from the entity. ToEntity's initializer does
        /// not assign it, so the new Mission gets whatever its own default is.
        /// </summary>
        public bool IsElsBeingDeleted { get; set; } = false;
        /// <summary>
        /// FromEntity creates its instance through this constructor with a target-typed new() and
        /// then fills every property in the object initializer.
        /// </summary>
        public AddEditIntialMissionContract() { }  
        /// <summary>
        /// Copied both ways unchanged, so a contract built from an entity and turned back keeps the
        /// same Id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The first of three properties marked RemoveValue; the others are YearId and
        /// GlobalYearId.
        /// </summary>
        [RemoveValue]
        public string ExternalId { get; set; }

        /// <summary>
        /// Not nullable, so a contract that never sets it carries DateTime.MinValue into ToEntity.
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Nullable, unlike StartDate; null passes through both conversions as null.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Marked RemoveValue like ExternalId and GlobalYearId, while the neighbouring ExternalYear
        /// and ExternalYearId are not.
        /// </summary>
        [RemoveValue]
        public int? YearId { get; set; }

        [RemoveValue]
        public int? GlobalYearId { get; set; }

        /// <summary>
        /// Copied both ways without the RemoveValue marker that YearId and GlobalYearId carry.
        /// </summary>
        public int? ExternalYear { get; set; }

        public int? ExternalYearId { get; set; }
        public string AlarmDefinition { get; set; }
        public string AlarmDetail { get; set; }
        public string AlarmKeyword { get; set; }
        public string Description { get; set; }
        public string DispatchNumber { get; set; }
        /// <summary>
        /// Copied both ways; LockedByUserId and LockDate sit apart from it in the Security and
        /// Simulation regions.
        /// </summary>
        public bool IsLocked { get; set; }
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// An enum, so an unset contract carries the enum's zero value into the entity.
        /// </summary>
        public MissionStateEnum MissionState { get; set; }
        #region Reporting Information
        public string ReporterContactPerson { get; set; }
        public string Contact { get; set; }
        public string SituationReported { get; set; }
        public string SituationObserved { get; set; }

        /// <summary>
        /// Not nullable, so it defaults to false when a caller omits it.
        /// </summary>
        public bool OperationIsChargeable { get; set; }
        public string RecordPayer { get; set; }
        public string MaterialNeeded { get; set; }
        public string ExpectedOperationDuration { get; set; }
        public bool ClosingReport { get; set; }

        /// <summary>
        /// Max response time for fire brigade in minutes
        /// </summary>
        public int? MaxTimeFireInMinutes { get; set; }

        /// <summary>
        /// Max response time for USAR in minutes
        /// </summary>
        public int? MaxTimeUsarInMinutes { get; set; }

        /// <summary>
        /// Max response time for EMS in minutes
        /// </summary>
        public int? MaxTimeEMSInMinutes { get; set; }

        /// <summary>
        /// Max response time for Municipal Police in minutes
        /// </summary>
        public int? MaxTimePoliceInMinutes { get; set; }

        /// <summary>
        /// Max response time for Army in minutes
        /// </summary>
        public int? MaxTimeArmyInMinutes { get; set; }

        /// <summary>
        /// Max response time for Other in minutes
        /// </summary>
        public int? MaxTimeOtherInMinutes { get; set; }
        #endregion

        #region Location
        /// <summary>
        /// The four address strings are copied verbatim both ways, with no trimming or validation.
        /// </summary>
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }

        public string ObjectType { get; set; }

        /// <summary>
        /// Like MissionState, MissionType and MissionCategory fall back to their enum zero values
        /// when unset.
        /// </summary>
        public MissionTypeEnum MissionType { get; set; }
        public MissionCategoryEnum MissionCategory { get; set; }
        #endregion

        #region Map

        /// <summary>
        /// Unlike the coordinates below, this flag is assigned directly in ToEntity's initializer.
        /// </summary>
        public bool IsVisibleOnMap { get; set; }
        /// <summary>
        /// FromEntity reads it straight from the entity, but ToEntity does not assign it. Instead
        /// it is the first argument of the GeoLocation passed to SetMapPosition.
        /// </summary>
        public double? MapLongitude { get; set; }

        /// <summary>
        /// Second GeoLocation argument in ToEntity, after MapLongitude; the order longitude then
        /// latitude must match GeoLocation's constructor.
        /// </summary>
        public double? MapLatitude { get; set; }

        /// <summary>
        /// Third GeoLocation argument in ToEntity; like the coordinates, it is never assigned to
        /// the entity directly.
        /// </summary>
        public string MapAddress { get; set; }

        /// <summary>
        /// Kąt obrotu znacznika
        /// </summary>
        public double MarkerRotationAngle { get; set; }
        #endregion

        /// <summary>
        /// AdditionalInformation and the three Object properties below are copied by name in both
        /// directions.
        /// </summary>
        public string AdditionalInformation { get; set; }

        public string ObjectName { get; set; }

        public string ObjectId { get; set; }
        #region ELS

        /// <summary>
        /// Copied both ways together with MissionCreateRowVersion and the ELS flags in this region.
        /// </summary>
        public MissionShareStatusEnum MissionShareStatus { get; set; }

        /// <summary>
        /// Passed through both conversions as the same byte array reference, with no comparison or
        /// check made here.
        /// </summary>
        public byte[] MissionCreateRowVersion { get; set; }

        public bool IsElsTakenover { get; set; }

        /// <summary>
        /// PriorityId and the six other ResolveIfNotExists identifiers are nullable except
        /// CreatorUserId.
        /// </summary>
        [ResolveIfNotExists(ResolveTypeEnum.MissionPriority)]
        public Guid? PriorityId { get; set; }

        /// <summary>
        /// Filled from mission.District?.Name, so it is null when the entity has no district.
        /// ToEntity does not use it.
        /// </summary>
        public string District { get; set; }
        /// <summary>
        /// The only ResolveIfNotExists identifier that is not nullable, so an unset contract
        /// carries Guid.Empty.
        /// </summary>
        [ResolveIfNotExists(ResolveTypeEnum.User)]
        public Guid CreatorUserId { get; set; }
        /// <summary>
        /// Three department identifiers share the Department resolve type: this one,
        /// MainDepartmentStationId and CreatorDepartmentId.
        /// </summary>
        [ResolveIfNotExists(ResolveTypeEnum.Department)]
        public Guid? PoliceOrganogramDepartmentId { get; set; }
        [ResolveIfNotExists(ResolveTypeEnum.Department)]
        public Guid? MainDepartmentStationId { get; set; }
        [ResolveIfNotExists(ResolveTypeEnum.Department)]
        public Guid? CreatorDepartmentId { get; set; }

        #endregion

        #region Security

        /// <summary>
        /// Tagged with the User resolve type like CreatorUserId, but nullable.
        /// </summary>
        [ResolveIfNotExists(ResolveTypeEnum.User)]
        public Guid? LockedByUserId { get; set; }
        /// <summary>
        /// CrisisAlarmEnum and CrisisAlarmDate are copied independently; nothing here keeps them
        /// consistent.
        /// </summary>
        public CrisisAlarmEnum CrisisAlarmEnum { get; set; }
        public DateTime? CrisisAlarmDate { get; set; }

        #endregion


        /// <summary>
        /// ExternalTimestamp and the three region fields below are copied by name in both
        /// directions.
        /// </summary>
        public DateTime? ExternalTimestamp { get; set; }

        public string Region { get; set; }
        public string Municipality { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Uses the Mission resolve type, so it refers to another mission's identifier.
        /// </summary>
        [ResolveIfNotExists(ResolveTypeEnum.Mission)]
        public Guid? ParentMissionId { get; set; }

        /// <summary>
        /// Copied into the entity by ToEntity, unlike IsElsBeingDeleted.
        /// </summary>
        public bool IsElsBeingTakenover { get; set; }

        public DateTime? TakeoverDate { get; set; }

        #region Enforcement
        /// <summary>
        /// Copied both ways with no dependency on other properties.
        /// </summary>
        public bool HasEnforcementOrganogram { get; set; }
        #endregion

        #region Spotlight

        /// <summary>
        /// Copied as a plain string in both conversions.
        /// </summary>
        public string RIC { get; set; }
        #endregion

        #region Simulation

        /// <summary>
        /// The simulation start, its duration in hours and LockDate are copied independently;
        /// EndDate is not derived from them here.
        /// </summary>
        public DateTime? SimulationStartDate { get; set; }
        public int? SimulationDurationInHours { get; set; }
        public DateTime? LockDate { get; set; }
        #endregion

        /// <summary>
        /// Builds a new contract in a single object initializer. Every property except
        /// IsElsBeingDeleted's default is taken from the entity. District is flattened to its name
        /// through a null-conditional access, so only mission itself must be non-null.
        /// </summary>
        public static AddEditIntialMissionContract FromEntity(Mission mission)
        {
            // Target-typed new() goes through the parameterless constructor, then the initializer
            // overwrites each property, IsElsBeingDeleted included.
            return new()
            {
                AdditionalInformation = mission.AdditionalInformation,
                AlarmDefinition = mission.AlarmDefinition,
                AlarmDetail = mission.AlarmDetail,
                AlarmKeyword = mission.AlarmKeyword,
                City = mission.City,
                ClosingReport = mission.ClosingReport,
                Contact = mission.Contact,
                Country = mission.Country,
                CreatorDepartmentId = mission.CreatorDepartmentId,
                CreatorUserId = mission.CreatorUserId,
                CrisisAlarmDate = mission.CrisisAlarmDate,
                CrisisAlarmEnum = mission.CrisisAlarmEnum,
                DeleteDate = mission.DeleteDate,
                Description = mission.Description,
                DispatchNumber = mission.DispatchNumber,
                District = mission.District?.Name,
                EndDate = mission.EndDate,
                ExpectedOperationDuration = mission.ExpectedOperationDuration,
                ExternalId = mission.ExternalId,
                ExternalTimestamp = mission.ExternalTimestamp,
                ExternalYear = mission.ExternalYear,
                ExternalYearId = mission.ExternalYearId,
                GlobalYearId = mission.GlobalYearId,
                HasEnforcementOrganogram = mission.HasEnforcementOrganogram,
                Id = mission.Id,
                IsElsBeingDeleted = mission.IsElsBeingDeleted,
                IsElsBeingTakenover = mission.IsElsBeingTakenover,
                IsElsTakenover = mission.IsElsTakenover,
                IsLocked = mission.IsLocked,
                IsVisibleOnMap = mission.IsVisibleOnMap,
                LockDate = mission.LockDate,
                LockedByUserId = mission.LockedByUserId,
                MainDepartmentStationId = mission.MainDepartmentStationId,
                MapAddress = mission.MapAddress,
                MapLatitude = mission.MapLatitude,
                MapLongitude = mission.MapLongitude,
                MarkerRotationAngle = mission.MarkerRotationAngle,
                MaterialNeeded = mission.MaterialNeeded,
                MaxTimeArmyInMinutes = mission.MaxTimeArmyInMinutes,
                MaxTimeEMSInMinutes = mission.MaxTimeEMSInMinutes,
                MaxTimeFireInMinutes = mission.MaxTimeFireInMinutes,
                MaxTimeOtherInMinutes = mission.MaxTimeOtherInMinutes,
                MaxTimePoliceInMinutes = mission.MaxTimePoliceInMinutes,
                MaxTimeUsarInMinutes = mission.MaxTimeUsarInMinutes,
                MissionCategory = mission.MissionCategory,
                MissionCreateRowVersion = mission.MissionCreateRowVersion,
                MissionShareStatus = mission.MissionShareStatus,
                MissionState = mission.MissionState,
                MissionType = mission.MissionType,
                Municipality = mission.Municipality,
                ObjectId = mission.ObjectId,
                ObjectName = mission.ObjectName,
                ObjectType = mission.ObjectType,
                OperationIsChargeable = mission.OperationIsChargeable,
                ParentMissionId = mission.ParentMissionId,
                PoliceOrganogramDepartmentId = mission.PoliceOrganogramDepartmentId,
                PostCode = mission.PostCode,
                PriorityId = mission.PriorityId,
                RecordPayer = mission.RecordPayer,
                Region = mission.Region,
                ReporterContactPerson = mission.ReporterContactPerson,
                RIC = mission.RIC,
                SimulationDurationInHours = mission.SimulationDurationInHours,
                SimulationStartDate = mission.SimulationStartDate,
                SituationObserved = mission.SituationObserved,
                SituationReported = mission.SituationReported,
                StartDate = mission.StartDate,
                Street = mission.Street,
                StreetNumber = mission.StreetNumber,
                TakeoverDate = mission.TakeoverDate,
                YearId = mission.YearId
        };
        }

        /// <summary>
        /// Builds a new Mission from this contract. Direct assignments in the initializer come
        /// first, and SetMapPosition runs only after the entity exists, which is why the map data
        /// cannot sit inside the initializer.
        /// </summary>
        public Mission ToEntity()
        {
            // Assigns the properties by name. District, IsElsBeingDeleted and the three map fields
            // are not in this initializer.
            var mission= new Mission
            {
                AdditionalInformation = AdditionalInformation,
                AlarmDefinition = AlarmDefinition,
                AlarmDetail = AlarmDetail,
                AlarmKeyword = AlarmKeyword,
                City = City,
                ClosingReport = ClosingReport,
                Contact = Contact,
                Country = Country,
                CreatorDepartmentId = CreatorDepartmentId,
                CreatorUserId = CreatorUserId,
                CrisisAlarmDate = CrisisAlarmDate,
                CrisisAlarmEnum = CrisisAlarmEnum,
                DeleteDate = DeleteDate,
                Description = Description,
                DispatchNumber = DispatchNumber,
                EndDate = EndDate,
                ExpectedOperationDuration = ExpectedOperationDuration,
                ExternalId = ExternalId,
                ExternalTimestamp = ExternalTimestamp,
                ExternalYear = ExternalYear,
                ExternalYearId = ExternalYearId,
                GlobalYearId = GlobalYearId,
                HasEnforcementOrganogram = HasEnforcementOrganogram,
                Id = Id,
                IsElsBeingTakenover = IsElsBeingTakenover,
                IsElsTakenover = IsElsTakenover,
                IsLocked = IsLocked,
                IsVisibleOnMap = IsVisibleOnMap,
                LockDate = LockDate,
                LockedByUserId = LockedByUserId,
                MainDepartmentStationId = MainDepartmentStationId,
                MarkerRotationAngle = MarkerRotationAngle,
                MaterialNeeded = MaterialNeeded,
                MaxTimeArmyInMinutes = MaxTimeArmyInMinutes,
                MaxTimeEMSInMinutes = MaxTimeEMSInMinutes,
                MaxTimeFireInMinutes = MaxTimeFireInMinutes,
                MaxTimeOtherInMinutes = MaxTimeOtherInMinutes,
                MaxTimePoliceInMinutes = MaxTimePoliceInMinutes,
                MaxTimeUsarInMinutes = MaxTimeUsarInMinutes,
                MissionCategory = MissionCategory,
                MissionCreateRowVersion = MissionCreateRowVersion,
                MissionShareStatus = MissionShareStatus,
                MissionState = MissionState,
                MissionType = MissionType,
                Municipality = Municipality,
                ObjectId = ObjectId,
                ObjectName = ObjectName,
                ObjectType = ObjectType,
                OperationIsChargeable = OperationIsChargeable,
                ParentMissionId = ParentMissionId,
                PoliceOrganogramDepartmentId = PoliceOrganogramDepartmentId,
                PostCode = PostCode,
                PriorityId = PriorityId,
                RecordPayer = RecordPayer,
                Region = Region,
                ReporterContactPerson = ReporterContactPerson,
                RIC = RIC,
                SimulationDurationInHours = SimulationDurationInHours,
                SimulationStartDate = SimulationStartDate,
                SituationObserved = SituationObserved,
                SituationReported = SituationReported,
                StartDate = StartDate,
                Street = Street,
                StreetNumber = StreetNumber,
                TakeoverDate = TakeoverDate,
                YearId = YearId
            };
            // The three map properties are bundled into one GeoLocation in longitude, latitude,
            // address order and handed to the entity here. Any null coordinate is passed as is.
            mission.SetMapPosition(new GeoLocation(MapLongitude, MapLatitude, MapAddress));

            // Returns the entity with both the initializer values and the map position applied.
            return mission;
        }
    }

}
