/*
 * Maps one resource's assignment to a mission in table MissionResource, including its current and
 * target map positions. The current position changes only through SetMapPosition, which stamps the
 * time of the call when no date is given. The target position changes through
 * SetTargetMapPosition, which leaves a missing date null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace BraneMex.CXMobile.Services.Models
{
    /// <summary>
    /// Defines which resources belong to a mission
    /// </summary>
    [Table("MissionResource")]
    public class MissionResource : SitedEntity
    {
        /// <summary>
        /// Not expected to be used.
        /// </summary>
        public DateTime? DeleteDate { get; set; }

        [MaxLength(256)]
        [Required]
        public string Name { get; set; } = string.Empty;

        public Guid MissionId { get; set; }
        public Guid ResourceId { get; set; }

        [JsonIgnore]
        public Guid? ResourceTypeId { get; set; }

        [JsonIgnore]
        [ForeignKey(nameof(ResourceTypeId))]
        public ResourceType? ResourceType { get; set; }
        /// <summary>
        /// The private setters force longitude, latitude and date to be written together through
        /// SetMapPosition.
        /// </summary>
        public double? MapLongitude { get; private set; }
        public double? MapLatitude { get; private set; }
        public DateTime? MapPositionDate { get; private set; }
        public double? TargetMapLongitude { get; private set; }
        public double? TargetMapLatitude { get; private set; }
        /// <summary>
        /// Unlike the other position fields, this date has a public setter, so it can change
        /// without the target coordinates changing.
        /// </summary>
        public DateTime? TargetMapPositionDate { get; set; }

        [MaxLength(512)]
        public string? MapAddress { get; set; }

        /// <summary>
        /// Not actively used anymore (as of November 2019).
        /// Additional info to display on the map symbol
        /// </summary>
        [MaxLength(1024)]
        public string? Information { get; set; }

        public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
        public ResourceWorkingStatusEnum ResourceWorkingStatusEnum { get; set; }
        public InMissionFmsStatusEnum? InMissionFMSStatusEnum { get; set; }

        /// <summary>
        /// Writes both coordinates even when they are null. With positionDate null the date becomes
        /// DateTime.UtcNow, so SetMapPosition(null, null) clears the position but still records a
        /// time.
        /// </summary>
        public void SetMapPosition(double? longitude, double? latitude, DateTime? positionDate = null)
        {
            MapLongitude = longitude;
            MapLatitude = latitude;
            MapPositionDate = positionDate ?? DateTime.UtcNow;
        }

        /// <summary>
        /// Unlike SetMapPosition, a missing positionDate is stored as null instead of the current
        /// time.
        /// </summary>
        public void SetTargetMapPosition(double? longitude, double? latitude, DateTime? positionDate = null)
        {
            TargetMapLongitude = longitude;
            TargetMapLatitude = latitude;
            TargetMapPositionDate = positionDate;
        }
    }
}
