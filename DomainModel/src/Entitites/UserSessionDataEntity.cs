/*
 * Holds one row per user session. It records the access token hash, activity and start times, an
 * optional station and resource, allowed role ids as JSON text, a logout flag, a mobile flag and
 * the connected server name. It has its own identity key and UTC timestamps instead of deriving
 * from SitedEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{

    [Table("UserSessionData")]
    public class UserSessionDataEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public Guid UserId { get; set; }

        [MaxLength(256)]
        public string AccessTokenHash { get; set; }

        public DateTime LastActivityDate { get; set; }

        public DateTime StartDate { get; set; }

        public Guid? DepartmentStationId { get; set; }

        public Guid? ResourceId { get; set; }

        /// <summary>
        /// User type and administrator subtype are stored as nullable ints, not as the enum types
        /// User uses.
        /// </summary>
        public int? UserType { get; set; }

        public int? AdministratorUserSubtype { get; set; }

        public string AllowedRoleIdsJson { get; set; }

        [MaxLength(512)]
        public string SynchronizationClientName { get; set; }

        public bool ShouldBeLoggedOut { get; set; }

        public bool IsMobileSession { get; set; }

        public int? LastUsedModule { get; set; }

        [MaxLength(512)]
        public string ConnectedServerName { get; set; }

        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

        public DateTime DateModified { get; set; } = DateTime.UtcNow;
    }
}
