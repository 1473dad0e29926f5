/*
 * Holds one status row per user session: site, department, user, client name, activity and start
 * times, and two JSON text columns. IsMobileSession separates mobile sessions; otherwise the
 * fields match MobileUserRolesAndMissionsStatusEntity, which uses its own table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("UserRolesAndMissionsStatus")]
    public class UserRolesAndMissionsStatusEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public Guid DepartmentId { get; set; }

        public Guid UserId { get; set; }

        public bool IsMobileSession { get; set; }

        [MaxLength(512)]
        public string SynchronizationClientName { get; set; }

        public DateTime LastActive { get; set; }

        public DateTime StartDate { get; set; }

        public string ActiveRolesJson { get; set; }

        public string OpenMissionsJson { get; set; }

        /// <summary>
        /// Both timestamps default to the UTC time of construction.
        /// </summary>
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

        public DateTime DateModified { get; set; } = DateTime.UtcNow;
    }
}
