/*
 * Persists a map that belongs to a mission, with its type, name, streaming mode and JSON strings
 * for viewport and weather. It also holds navigation lists for layers, elements, events, settings,
 * static resource positions and links to and from other maps. Deletion uses a nullable date marked
 * with DeletedFlag. Navigations, foreign keys, the ArcGIS publication fields and WasProcessed are
 * all JsonIgnore, so Newtonsoft output keeps only the map's own descriptive fields.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;

namespace DomainModel.Entitites.Maps
{
    [Table("Map")]
    public class Map : SitedEntity, IEntity, IDeletableEntity
    {
        /// <summary>
        /// MapType drives the unmapped IsMapSupportingGeolocation flag. Esri, Offline and GeoPortal
        /// give true, and any other value, such as a static image or whiteboard, gives false.
        /// </summary>
        public MapType MapType { get; set; }

        [Required, MaxLength(400)]
        public string Name { get; set; }

        /// <summary>
        /// DeletedFlag marks this nullable date as the deletion marker that goes with
        /// IDeletableEntity.
        /// </summary>
        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        public bool IsAccessibleInOtherDepartments { get; set; }

        public MapStreamingMode StreamingMode { get; set; }

        public string ViewportPropertiesJson { get; set; }

        public string WeatherInfoJson { get; set; }

        [JsonIgnore]
        public Guid MissionId { get; set; }

        [JsonIgnore]
        public Mission Mission { get; set; }

        [JsonIgnore]
        public Guid? CreatorUserId { get; set; }

        [JsonIgnore]
        public User CreatorUser { get; set; }

        [JsonIgnore]
        public Guid? CreatorDepartmentId { get; set; }

        [JsonIgnore]
        public DepartmentStation CreatorDepartment { get; set; }

        [JsonIgnore]
        public List<MapLayer> MapLayers { get; set; }

        [JsonIgnore]
        public List<MapElement> MapElements { get; set; }

        [JsonIgnore]
        public List<MapEvent> MapEvents { get; set; }

        /// <summary>
        /// MapLinkedMap refers to two maps, MapId and ElementsMapId, so a map can sit on either end
        /// of a link; that is why there is one list per direction.
        /// </summary>
        [JsonIgnore]
        public List<MapLinkedMap> LinksToMaps { get; set; }

        [JsonIgnore]
        public List<MapLinkedMap> LinksFromMaps { get; set; }

        [JsonIgnore]
        public List<MapSetting> MapSettings { get; set; }

        [JsonIgnore]
        public List<MissionResourceStaticMapPosition> MissionResourceStaticMapMarkerPositions { get; set; }

        /// <summary>
        /// DefaultValue(false) is a component-model attribute and does not change the C# default,
        /// which is already false for a bool.
        /// </summary>
        [JsonIgnore]
        [DefaultValue(false)]
        public bool IsPublicationToArcgisEnabled { get; set; }

        [JsonIgnore]
        public string PublicationToArcgisPortalGroupsIds { get; set; }

        [JsonIgnore]
        public string PublicationToArcgisPortalItemName { get; set; }

        [JsonIgnore]
        [DefaultValue(false)]
        public bool WasProcessed { get; set; }


        /// <summary>
        /// Identifies if the Map has a geo-locatable map (Esri, offline or GeoPortal; not a static image or whiteboard).
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public bool IsMapSupportingGeolocation => MapType == MapType.Esri || MapType == MapType.Offline || MapType == MapType.GeoPortal;
    }
}
