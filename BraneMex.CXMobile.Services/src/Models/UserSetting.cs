/*
 * Maps a key-value setting for one user in table UserSetting. UserId is a plain id with no User
 * navigation, Key is required and Value may be null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    /// <summary>
    /// Personal user setting
    /// </summary>
    [Table("UserSetting")]
    public class UserSetting : SitedEntity
    {
        [Required]
        public Guid UserId { get; set; } = Guid.Empty;

        [Required]
        public string Key { get; set; } = string.Empty;

        public string? Value { get; set; }
    }
}
