/*
 * Holds the editable fields of a mission form, together with two small contracts.
 * MissionInformationFormInputContract copies an entity into itself with
 * FillMissionInformationFormInputContract and writes edits back with the static FillMission. The
 * two directions cover different fields: reading leaves the max times, map fields, DateModified,
 * Priority and Explaination unset, while writing sets max times, map position and DateModified but
 * never uses Priority or Explaination. MissionPermaDeleteContract carries an hour count.
 * MissionStateContract builds a display entry for one mission state.
 */
using Common;
using Common.Attributes.Validation;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using System;

namespace DomainServices.Contracts.Missions
{
    public class MissionInformationFormInputContract
    {
        public Guid Id { get; set; }
        public string AlarmKeyword { get; set; }
        public string AlarmDefinition { get; set; }
        public string AlarmDetail { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// This single combined value stands for the mission's separate category and type. GetValue
        /// builds it when reading, and GetSourceValues splits it when writing.
        /// </summary>
        [TranslatedRequired]
        public MissionCategoryAndTypeFlattened MissionCategoryAndType { get; set; }
        public string DispatchNumber { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public Guid? DistrictId { get; set; }
        public string AdditionalInformation { get; set; }
        public string ObjectName { get; set; }
        public string ObjectId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsLocked { get; set; }
        public MissionStateEnum MissionState { get; set; }
        public string ReporterContactPerson { get; set; }
        public string SituationReported { get; set; }
        public string SituationObserved { get; set; }
        public bool OperationIsChargeable { get; set; }
        public string RecordPayer { get; set; }
        public string MaterialNeeded { get; set; }
        public string HistoryInformation { get; set; }
        public DateTime? DateModified { get; set; }
        public string ExpectedOperationDuration { get; set; }
        public Guid? PriorityId { get; set; }
        public bool ClosingReport { get; set; }
        /// <summary>
        /// The six max times are passed through DateTimeHelper.ConvertHoursToMinutes into the
        /// mission's InMinutes fields. They are not read back from a mission.
        /// </summary>
        public int? MaxTimeFire { get; set; }
        public int? MaxTimeUsar { get; set; }
        public int? MaxTimeEMS { get; set; }
        public int? MaxTimePolice { get; set; }
        public int? MaxTimeArmy { get; set; }
        public int? MaxTimeOther { get; set; }
        /// <summary>
        /// The map fields are used only when writing, where they are combined into one GeoLocation.
        /// </summary>
        public string MapAddress { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public Guid? ParentMissionId { get; set; }

        /// <summary>
        /// Neither method here reads or writes this member; only PriorityId is copied.
        /// </summary>
        public MissionPriorityContract Priority { get; set; }
        public ElsMissionTypeEnum? ElsMissionType { get; set; }

        public string County { get; set; }
        public string Explaination { get; set; }

        /// <summary>
        /// A null mission leaves the contract unchanged. Members that are not copied keep whatever
        /// values they already had.
        /// </summary>
        public void FillMissionInformationFormInputContract(DomainModel.Entitites.Mission mission)
        {
            if (mission == null) return;

            Id = mission.Id;
            AlarmKeyword = mission?.AlarmKeyword;
            HistoryInformation = mission?.HistoryInformation;
            AlarmDefinition = mission.AlarmDefinition;
            AlarmDetail = mission.AlarmDetail;
            Description = mission.Description;
            DispatchNumber = mission.DispatchNumber;
            Street = mission.Street;
            StreetNumber = mission.StreetNumber;
            City = mission.City;
            PostCode = mission.PostCode;
            DistrictId = mission.DistrictId;
            County = mission.County;
            AdditionalInformation = mission.AdditionalInformation;
            ObjectName = mission.ObjectName;
            ObjectId = mission.ObjectId;
            StartDate = mission.StartDate;
            EndDate = mission.EndDate;
            IsLocked = mission.IsLocked;
            MissionState = mission.MissionState;
            ReporterContactPerson = mission.ReporterContactPerson;
            SituationReported = mission.SituationReported;
            SituationObserved = mission.SituationObserved;
            OperationIsChargeable = mission.OperationIsChargeable;
            RecordPayer = mission.RecordPayer;
            MaterialNeeded = mission.MaterialNeeded;
            ExpectedOperationDuration = mission.ExpectedOperationDuration;
            PriorityId = mission.PriorityId;
            ClosingReport = mission.ClosingReport;
            // Merges the entity's category and type into the one form value.
            MissionCategoryAndType = MissionCategoryAndTypeHelper.GetValue(mission.MissionCategory, mission.MissionType);
            ParentMissionId = mission.ParentMissionId;
            ElsMissionType = mission.ElsMissionType;
        }

        /// <summary>
        /// Overwrites an existing entity with the edited values, including nulls. The exception is
        /// DateModified, which changes only when a value is supplied. editContract must not be
        /// null, because its combined value is read first.
        /// </summary>
        public static void FillMission(DomainModel.Entitites.Mission mission, MissionInformationFormInputContract editContract)
        {
            // The type from this split is always applied. The category is applied only under the
            // check at the end.
            var map = MissionCategoryAndTypeHelper.GetSourceValues(editContract.MissionCategoryAndType);

            mission.AlarmKeyword = editContract.AlarmKeyword;
            mission.HistoryInformation = editContract.HistoryInformation;
            if (editContract.DateModified.HasValue) mission.DateModified = editContract.DateModified.Value;
            mission.AlarmDefinition = editContract.AlarmDefinition;
            mission.AlarmDetail = editContract.AlarmDetail;
            mission.Description = editContract.Description;
            mission.MissionType = map.MissionType;
            mission.DispatchNumber = editContract.DispatchNumber;
            mission.Street = editContract.Street;
            mission.StreetNumber = editContract.StreetNumber;
            mission.City = editContract.City;
            mission.PostCode = editContract.PostCode;
            mission.DistrictId = editContract.DistrictId;
            mission.County = editContract.County;
            mission.AdditionalInformation = editContract.AdditionalInformation;
            mission.ObjectName = editContract.ObjectName;
            mission.ObjectId = editContract.ObjectId;
            mission.StartDate = editContract.StartDate;
            mission.EndDate = editContract.EndDate;
            mission.IsLocked = editContract.IsLocked;
            mission.MissionState = editContract.MissionState;
            mission.ReporterContactPerson = editContract.ReporterContactPerson;
            mission.SituationReported = editContract.SituationReported;
            mission.SituationObserved = editContract.SituationObserved;
            mission.OperationIsChargeable = editContract.OperationIsChargeable;
            mission.RecordPayer = editContract.RecordPayer;
            mission.MaterialNeeded = editContract.MaterialNeeded;
            mission.ExpectedOperationDuration = editContract.ExpectedOperationDuration;
            mission.PriorityId = editContract.PriorityId;
            mission.ClosingReport = editContract.ClosingReport;
            mission.MaxTimeFireInMinutes = DateTimeHelper.ConvertHoursToMinutes(editContract.MaxTimeFire);
            mission.MaxTimeUsarInMinutes = DateTimeHelper.ConvertHoursToMinutes(editContract.MaxTimeUsar);
            mission.MaxTimeEMSInMinutes = DateTimeHelper.ConvertHoursToMinutes(editContract.MaxTimeEMS);
            mission.MaxTimePoliceInMinutes = DateTimeHelper.ConvertHoursToMinutes(editContract.MaxTimePolice);
            mission.MaxTimeArmyInMinutes = DateTimeHelper.ConvertHoursToMinutes(editContract.MaxTimeArmy);
            mission.MaxTimeOtherInMinutes = DateTimeHelper.ConvertHoursToMinutes(editContract.MaxTimeOther);
            // The GeoLocation constructor here takes longitude, then latitude, then address.
            mission.SetMapPosition(new DomainModel.Common.GeoLocation(editContract.MapLongitude, editContract.MapLatitude, editContract.MapAddress));
            mission.ElsMissionType = editContract.ElsMissionType;

            // MissionState was already overwritten above, so this check uses the edited state. For
            // example, a mission whose category is Els keeps Els even if a different category is
            // chosen, while its type still changes.
            if (mission.MissionCategory != MissionCategoryEnum.Els && mission.MissionState != MissionStateEnum.Declined)
            {
                mission.MissionCategory = map.MissionCategory;
            }
        }
    }

    /// <summary>
    /// Carries a number of hours for a permanent mission deletion request.
    /// </summary>
    public class MissionPermaDeleteContract
    {
        public int Hours { get; set; }
    }

    /// <summary>
    /// Display entry for one mission state: its value, name, icon, translation key, and whether the
    /// helper counts it as a mission or a multi-mission state.
    /// </summary>
    public class MissionStateContract
    {
        public MissionStateEnum Value { get; set; }
        public string Name { get; set; }
        public EnumImageContract<MissionStateEnum> StateIcon { get; set; }
        public bool IsLockedOnly { get; set; }
        public bool IsMultiMissionStatus { get; set; }
        public bool IsMissionStatus { get; set; }
        public string TranslationKey { get; set; }

        /// <summary>
        /// Only isLockedOnly comes from the caller; every other member is derived from the state
        /// value. Name is the enum member name, so Declined gives "Declined".
        /// </summary>
        public MissionStateContract(MissionStateEnum missionState, bool isLockedOnly)
        {
            StateIcon = EnumImageContract<MissionStateEnum>.Get(missionState);
            Value = missionState;
            Name = missionState.ToString();
            IsLockedOnly = isLockedOnly;
            TranslationKey = EnumHelper.GetTranslationKey(missionState);
            IsMissionStatus = MissionStateEnumHelper.GetIsMissionState(missionState);
            IsMultiMissionStatus = MissionStateEnumHelper.GetIsMultiMissionState(missionState);
        }
    }
}
