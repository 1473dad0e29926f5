/*
 * Holds the mission fields used when adding or editing a mission, and converts them to and from
 * the REST API mission contract. FromContract and ToMissionRestApiContract copy the same set of
 * fields. Some names differ along the way: Definition, Keyword and Detail become AlarmDefinition,
 * AlarmKeyword and AlarmDetail, while PostalCode, District and MissionPriorityName become
 * PostCode, DistrictName and PriorityName. A field added to one method therefore needs a matching
 * line in the other, or the round trip loses it. Fields outside that set, such as DateCreated,
 * DateModified, TakeoverDate and the MaxTime values, are carried by neither conversion.
 */
using System;

using Common.Enums.EntityEnums;

using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Mission;

using DomainModel.Entitites;
using DomainServices.Interfaces;

namespace DomainServices.Dto.Missions
{
    /// <summary>
    /// DTO for add and edit mission
    /// </summary>
    public class AddEditMissionDto
    {
        /// <summary>
        /// Mission unique identification
        /// </summary>
        public Guid? Id { get; set; }
        /// <summary>
        /// Mission creation date
        /// </summary>
        public DateTime? DateCreated { get; set; }
        /// <summary>
        /// Mission modification date
        /// </summary>
        public DateTime? DateModified { get; set; }
        /// <summary>
        /// Mission dispatch number
        /// </summary>
        public string DispatchNumber { get; set; }
        /// <summary>
        /// Mission keyword
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// Mission definition
        /// </summary>
        public string Definition { get; set; }
        /// <summary>
        /// Mission description
        /// </summary>
        public string Description { get; set; }
        public string Detail { get; set; }
        public MissionTypeEnum MissionType { get; set; }
        public MissionCategoryEnum MissionCategory { get; set; }
        public string MapAddress { get; set; }
        /// <summary>
        /// The coordinates are optional, and both conversions copy a null coordinate through
        /// unchanged.
        /// </summary>
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        /// <summary>
        /// These per-service time limits are neither read nor written by the two conversion
        /// methods. They only get values when code assigns them on this object directly.
        /// </summary>
        public int? MaxTimeFire { get; set; }
        public int? MaxTimeUsar { get; set; }
        public int? MaxTimeEMS { get; set; }
        public int? MaxTimePolice { get; set; }
        public int? MaxTimeArmy { get; set; }
        public int? MaxTimeOther { get; set; }
        /// <summary>
        /// StartDate is required because it is not nullable. EndDate, DeleteDate and the external
        /// date fields may stay null.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public MissionStateEnum MissionState { get; set; }
        public string ExternalId { get; set; }
        public string ObjectName { get; set; }
        public string ObjectId { get; set; }
        public string AdditionalInformation { get; set; }
        /// <summary>
        /// The address parts are kept separately from MapAddress and are copied one to one in both
        /// conversions.
        /// </summary>
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string StreetNumber { get; set; }
        public string District { get; set; }
        public string City { get; set; }
        public bool IsLocked { get; set; }
        public Guid? MainDepartmentStationId { get; set; }
        public DateTime? DeleteDate { get; set; }
        public DateTime? ExternalTimestamp { get; set; }
        public int? ExternalYearId { get; set; }
        public int? ExternalYear { get; set; }
        /// <summary>
        /// This is the parent link for a sub-mission. It is copied in both directions as a plain
        /// value, and nothing here looks up the parent.
        /// </summary>
        public Guid? ParentMissionId { get; set; }
        public string Region { get; set; }
        public string Municipality { get; set; }
        public string Country { get; set; }
        public string ReporterContactPerson { get; set; }
        /// <summary>
        /// The simulation start, days and hours are independent nullable values, and both
        /// conversions copy all three.
        /// </summary>
        public DateTime? SimulationStartDate { get; set; }
        public int? SimulationDurationDays { get; set; }
        public int? suggestedGlobalId { get; set; }
        public int? SimulationDurationHours { get; set; }
        public string County { get; set; }
        public string RIC { get; set; }
        public string MissionPriorityName { get; set; }
        public DateTime? TakeoverDate { get; set; }

        public string ConnectIdentifier { get; set; }
        /// <summary>
        /// The agent type and the Els mission type are optional and pass through both conversions
        /// unchanged, including when they are null.
        /// </summary>
        public BraneMex.Enums.AgentTypeEnum? AgentType { get; set; }
        public ElsMissionTypeEnum? ElsMissionType { get; set; }

        /// <summary>
        /// The default is false for objects built directly. FromContract replaces it with the value
        /// from the contract.
        /// </summary>
        public bool ResetToEls { get; set; } = false;

        /// <summary>
        /// Records the identity assigned when the mission is created. Only Id and DateCreated
        /// change here. Of the two, only Id reaches the REST contract in ToMissionRestApiContract.
        /// </summary>
        public void SetMissionCreateSynchronizationEventData(Guid id, DateTime dateCreated)
        {
            Id = id;
            DateCreated = dateCreated;
        }

        /// <summary>
        /// Builds a DTO by reading the contract's members directly, so contract must not be null.
        /// If contract.MissionType has no value, the .Value read throws InvalidOperationException,
        /// because this DTO's MissionType is not nullable.
        /// </summary>
        public static AddEditMissionDto FromContract(MissionRestApiContract contract)
        {
            return new AddEditMissionDto()
            {
                Definition = contract.AlarmDefinition,
                Description = contract.Description,
                DispatchNumber = contract.DispatchNumber,
                ExternalYear = contract.ExternalYear,
                ExternalYearId = contract.ExternalYearId,
                ExternalTimestamp = contract.ExternalTimestamp,
                Id = contract.Id,
                Keyword = contract.AlarmKeyword,
                County = contract.County,
                Detail = contract.AlarmDetail,
                MissionType = contract.MissionType.Value,
                MissionCategory = contract.MissionCategory,
                MapAddress = contract.MapAddress,
                MapLatitude = contract.MapLatitude,
                MapLongitude = contract.MapLongitude,
                StartDate = contract.StartDate,
                EndDate = contract.EndDate,
                DeleteDate = contract.DeleteDate,
                ExternalId = contract.ExternalId,
                ObjectName = contract.ObjectName,
                ObjectId = contract.ObjectId,
                Street = contract.Street,
                PostalCode = contract.PostCode,
                StreetNumber = contract.StreetNumber,
                District = contract.DistrictName,
                City = contract.City,
                MainDepartmentStationId = contract.MainDepartmentStationId,
                IsLocked = contract.IsLocked,
                ParentMissionId = contract.ParentMissionId,
                Municipality = contract.Municipality,
                Region = contract.Region,
                Country = contract.Country,
                AdditionalInformation = contract.AdditionalInformation,
                MissionState = contract.MissionState,
                ReporterContactPerson = contract.ReporterContactPerson,
                RIC = contract.RIC,
                MissionPriorityName = contract.PriorityName,
                SimulationStartDate = contract.SimulationStartDate,
                SimulationDurationHours = contract.SimulationDurationHours,
                SimulationDurationDays = contract.SimulationDurationDays,
                ConnectIdentifier = contract.ConnectIdentifier,
                ElsMissionType = contract.ElsMissionType,
                AgentType = contract.AgentType,
                ResetToEls = contract.ResetToEls
            };
        }

        /// <summary>
        /// Converts an AddEditMissionDto to a MissionRestApiContract.
        /// </summary>
        /// <param name="dto">The AddEditMissionDto object to convert.</param>
        /// <returns>The converted MissionRestApiContract object.</returns>
        public static MissionRestApiContract ToMissionRestApiContract(AddEditMissionDto dto)
        {
            // dto.Id.Value throws InvalidOperationException when Id is null. A DTO without an Id
            // therefore needs one set first, for example through
            // SetMissionCreateSynchronizationEventData. The other assignments mirror FromContract
            // field for field.
            return new MissionRestApiContract
            {
                AlarmDefinition = dto.Definition,
                Description = dto.Description,
                DispatchNumber = dto.DispatchNumber,
                ExternalYear = dto.ExternalYear,
                ExternalYearId = dto.ExternalYearId,
                ExternalTimestamp = dto.ExternalTimestamp,
                Id = dto.Id.Value,
                AlarmKeyword = dto.Keyword,
                County = dto.County,
                AlarmDetail = dto.Detail,
                MissionType = dto.MissionType,
                MissionCategory = dto.MissionCategory,
                MapAddress = dto.MapAddress,
                MapLatitude = dto.MapLatitude,
                MapLongitude = dto.MapLongitude,
                StartDate = dto.StartDate,
                EndDate = dto.EndDate,
                DeleteDate = dto.DeleteDate,
                ExternalId = dto.ExternalId,
                ObjectName = dto.ObjectName,
                ObjectId = dto.ObjectId,
                Street = dto.Street,
                PostCode = dto.PostalCode,
                StreetNumber = dto.StreetNumber,
                DistrictName = dto.District,
                City = dto.City,
                MainDepartmentStationId = dto.MainDepartmentStationId,
                IsLocked = dto.IsLocked,
                ParentMissionId = dto.ParentMissionId,
                Municipality = dto.Municipality,
                Region = dto.Region,
                Country = dto.Country,
                AdditionalInformation = dto.AdditionalInformation,
                MissionState = dto.MissionState,
                ReporterContactPerson = dto.ReporterContactPerson,
                RIC = dto.RIC,
                PriorityName = dto.MissionPriorityName,
                SimulationStartDate = dto.SimulationStartDate,
                SimulationDurationHours = dto.SimulationDurationHours,
                SimulationDurationDays = dto.SimulationDurationDays,
                ConnectIdentifier = dto.ConnectIdentifier,
                ElsMissionType = dto.ElsMissionType,
                AgentType = dto.AgentType,
                ResetToEls = dto.ResetToEls
            };
        }
    }
}
