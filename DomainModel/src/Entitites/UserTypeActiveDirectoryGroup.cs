using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("UserTypeActiveDirectoryGroup")]
    public class UserTypeActiveDirectoryGroup : SitedEntity
    {
        [JsonIgnore]
        public TypeOfUserEnum UserType { get; set; }
        /// <summary>
        /// Per the comment below, only the first UserType position is used for the directory group
        /// mapping. Both this property and UserType are hidden from JSON.
        /// </summary>
        [JsonIgnore]
        /// <summary>
        /// Additional parameter, only first UserType position is used for mapping to AD user group
        /// </summary>
        public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }

        [ForeignKey(nameof(ActiveDirectoryGroup))]
        public Guid ActiveDirectoryGroupId { get; set; }
        [JsonIgnore]
        public ActiveDirectoryGroup ActiveDirectoryGroup { get; set; }
    }
}
