using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace DomainModel.Entitites.Maps
{
    /// <summary>
    /// Per-map setting, with one JsonData payload for each SettingType.
    /// </summary>
    [Table("MapSetting")]
    public class MapSetting : SitedEntity
    {
        /// <summary>
        /// Identifikator mapy
        /// </summary>
        public Guid MapId { get; set; }

        /// <summary>
        /// Serializovana data nastaveni
        /// </summary>
        public string JsonData { get; set; }

        /// <summary>
        /// Typ nastaveni
        /// </summary>
        public MapSettingEnum SettingType { get; set; }

        /// <summary>
        /// Reference na mapu
        /// </summary>
        [JsonIgnore]
        public Map Map { get; set; }
    }
}
