/*
 * Dictionary item mapped to AlarmKeyword that ties a keyword to a mission type, three flags and an
 * external id.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("AlarmKeyword")]
    public class AlarmKeyword : DictionaryItem, IExternalIdEntity
    {
        #region Properties
        
        /// <summary>
        /// Keyword is tagged as the import key; it and Name are both required and capped at 400
        /// characters.
        /// </summary>
        [ImportKey("Keyword")]
        [MaxLength(400)]
        [Required]
        public string Keyword { get; set; }

        [MaxLength(400)]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Required on a non-nullable enum always passes validation, since the property always
        /// holds some value.
        /// </summary>
        [Required]
        public MissionTypeEnum MissionType { get; set; }

        public bool ImportAsRegularMission { get; set; }

        public bool ShowInELS { get; set; }

        public bool IsLifeInDanger { get; set; }

        /// <summary>
        /// Up to 250 characters; this is the ExternalId that the IExternalIdEntity interface
        /// exposes.
        /// </summary>
        [StringLength(250)]
        public string ExternalId { get; set; }

        #endregion

    }
}
