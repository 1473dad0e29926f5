/*
 * Maps a user account in table User: its name, credentials, identifiers, contact data, culture,
 * image, type and login counter, plus links to roles and department stations. Password and Salt
 * carry JsonIgnore, so System.Text.Json output leaves them out, as it does the link lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using BraneMex.CXMobile.Services.CXDatabase.Enums;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("User")]
    public class User : SitedEntity
    {
        [MaxLength(450)]
        [Required]
        public string? Name { get; set; }

        [StringLength(450)]
        [JsonIgnore]
        public string Password { get; set; } = "";

        [StringLength(450)]
        [JsonIgnore]
        public string Salt { get; set; } = "";
        [StringLength(450)]
        public string? Initials { get; set; }

        [StringLength(450)]
        public string? TransponderId { get; set; }

        [StringLength(450)]
        public string? BarcodeId { get; set; }

        [StringLength(450)]
        public string? Email { get; set; }

        [StringLength(450)]
        public string? Phone { get; set; }
        public bool AccountDeactivated { get; set; }

        [StringLength(50)]
        public string? Culture { get; set; }
        /// <summary>
        /// Raw image bytes are stored in the row itself and are null when the user has no image.
        /// </summary>
        public byte[]? Image { get; set; }
        /// <summary>
        /// Stored as the enum's integer, for example 7 for ETypeOfUser.User.
        /// </summary>
        public ETypeOfUser TypeOfUser { get; set; }

        [JsonIgnore]
        public List<UserRole> UserRoles { get; set; } = null!;
        public int InvalidLoginAttempts { get; set; }

        [JsonIgnore]
        public IList<UserDepartmentStation> UserDepartmentStations { get; set; } = null!;
    }
}
