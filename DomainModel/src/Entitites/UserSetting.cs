/*
 * Stores one key and value per user within a site. Key is required, UserId pairs with User by
 * convention, and Newtonsoft.Json skips the User navigation.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("UserSetting")]
    public class UserSetting : SitedEntity
    {
        public Guid UserId { get; set; }
        [JsonIgnore]
        public User User { get; set; }

        [Required]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
