/*
 * Map marker read model for a mission, with location, alarm, address, timing, priority and state
 * details. The DTO constructor copies each value from MissionMarkerDto and rejects a null DTO with
 * ArgumentNullException. The empty constructor leaves all properties at their defaults.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Missions;

namespace DomainServices.Contracts.MapObjects.Missions
{
    public class GetMissionMarkerContract
    {
        public GetMissionMarkerContract() { }

        public GetMissionMarkerContract(MissionMarkerDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            MissionId = dto.MissionId;
            MapLongitude = dto.MapLongitude;
            MapLatitude = dto.MapLatitude;
            MapAddress = dto.MapAddress;
            MarkerRotationAngle = dto.MarkerRotationAngle;
            DispatchNumber = dto.DispatchNumber;
            AlarmKeyword = dto.AlarmKeyword;
            AlarmDefinition = dto.AlarmDefinition;
            AlarmDetail = dto.AlarmDetail;
            // The raw MissionType enum is wrapped in an EnumContract, so this property is an
            // object rather than a bare enum value.
            MissionType = new EnumContract<MissionTypeEnum>(dto.MissionType);
            Street = dto.Street;
            StreetNumber = dto.StreetNumber;
            // ZipCode is the only property fed from a differently named DTO field, PostCode.
            ZipCode = dto.PostCode;
            City = dto.City;
            DistrictId = dto.DistrictId;
            DistrictName = dto.DistrictName;
            ObjectName = dto.ObjectName;
            ObjectId = dto.ObjectId;
            StartDate = dto.StartDate;
            ExpectedOperationDuration = dto.ExpectedOperationDuration;
            PriorityId = dto.PriorityId;
            PriorityName = dto.PriorityName;
            ReporterContactPerson = dto.ReporterContactPerson;
            SituationObserved = dto.SituationObserved;
            MissionState = dto.MissionState;
            Description = dto.Description;
            AdditionalInformation = dto.AdditionalInformation;
            EndDate = dto.EndDate;
            MissionCategory = dto.MissionCategory;
            YearId = dto.YearId;
            IsOpenedByUser = dto.IsOpenedByUser;
        }

        /// <summary>
        /// Coordinates are non-nullable here, so a marker built from a DTO always has a longitude
        /// and latitude; the empty constructor leaves them at zero.
        /// </summary>
        public Guid MissionId { get; set; }

        public double MapLongitude { get; set; }

        public double MapLatitude { get; set; }

        public string MapAddress { get; set; }

        public double MarkerRotationAngle { get; set; }

        public string DispatchNumber { get; set; }

        public string AlarmKeyword { get; set; }

        public string AlarmDefinition { get; set; }

        public string AlarmDetail { get; set; }

        public EnumContract<MissionTypeEnum> MissionType { get; set; }

        public string Street { get; set; }

        public string StreetNumber { get; set; }

        public string ZipCode { get; set; }

        public string City { get; set; }

        public Guid? DistrictId { get; set; }

        public string DistrictName { get; set; }

        public string ObjectName { get; set; }

        public string ObjectId { get; set; }

        /// <summary>
        /// StartDate is non-nullable while EndDate may be null.
        /// </summary>
        public DateTime StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string ExpectedOperationDuration { get; set; }

        public Guid? PriorityId { get; set; }

        public string PriorityName { get; set; }

        public string ReporterContactPerson { get; set; }

        public string SituationObserved { get; set; }

        /// <summary>
        /// MissionState and MissionCategory are plain enums, not wrapped like MissionType.
        /// </summary>
        public MissionStateEnum MissionState { get; set; }

        public string Description { get; set; }

        public string AdditionalInformation { get; set; }

        public MissionCategoryEnum MissionCategory { get; set; }

        /// <summary>
        /// YearId and DistrictId are nullable and stay null when the DTO gives none.
        /// </summary>
        public int? YearId { get; set; }

        /// <summary>
        /// IsOpenedByUser comes straight from the DTO; this contract does not compute it.
        /// </summary>
        public bool IsOpenedByUser { get; set; }
    }
}
