/*
 * Holds one status row for a mobile client session: site, department, user, client name, activity
 * and start times, and two JSON text columns. It does not derive from SitedEntity, so it declares
 * its own database-generated key and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("MobileUserRolesAndMissionsStatus")]
    public class MobileUserRolesAndMissionsStatusEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public Guid DepartmentId { get; set; }

        public Guid UserId { get; set; }

        [MaxLength(512)]
        public string SynchronizationClientName { get; set; }

        public DateTime LastActive { get; set; }

        public DateTime StartDate { get; set; }

        public string ActiveRolesJson { get; set; }

        public string OpenMissionsJson { get; set; }

        /// <summary>
        /// Both timestamps default to the UTC time of construction, and nothing in this class
        /// updates DateModified later.
        /// </summary>
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

        public DateTime DateModified { get; set; } = DateTime.UtcNow;
    }
}
