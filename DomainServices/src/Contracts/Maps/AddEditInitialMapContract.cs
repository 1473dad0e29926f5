/*
 * Carries the settings of a map being added or edited: its type, mission, streaming mode, viewport
 * and weather JSON, creator ids, deletion date and ArcGIS publication options. ToEntity and
 * FromEntity convert between it and the Map entity field for field. The class implements
 * IResolveNoneExistsDependenciesContract. Both creator ids carry ResolveIfNotExists with the User
 * resolve type, including the department id.
 */
using System;
using Attributes;
using Common.Enums.EntityEnums;
using Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Maps;
using Interfaces.CommonServices;

namespace Contracts.Maps
{
    public class AddEditInitialMapContract: IResolveNoneExistsDependenciesContract
    {
        public MapType MapType { get; set; }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public DateTime? DeleteDate { get; set; }
        public bool IsAccessibleInOtherDepartments { get; set; }
        public MapStreamingMode StreamingMode { get; set; }
        public string ViewportPropertiesJson { get; set; }
        public string WeatherInfoJson { get; set; }
        public Guid MissionId { get; set; }
        
        [ResolveIfNotExists(ResolveTypeEnum.User)]
        public Guid? CreatorUserId { get; set; }
        [ResolveIfNotExists(ResolveTypeEnum.User)]
        public Guid? CreatorDepartmentId { get; set; }
        
        /// <summary>
        /// The ArcGIS portal group ids are kept as one string, and this class does not parse or
        /// check its format.
        /// </summary>
        public bool IsPublicationToArcgisEnabled { get; set; }
        public string PublicationToArcgisPortalGroupsIds { get; set; }
        public string PublicationToArcgisPortalItemName { get; set; }

        public bool WasProcessed { get; set; }

        /// <summary>
        /// Converts this contract to a Map entity.
        /// </summary>
        public Map ToEntity()
        {
            // Copies every contract property one to one with no validation or defaults. Nullable
            // creator ids and DeleteDate pass through as null, and the JSON strings are not
            // parsed. Any other Map members keep their defaults.
            var map = new Map
            {
                MapType = MapType,
                Id = Id,
                Name = Name,
                CreatorDepartmentId = CreatorDepartmentId,
                CreatorUserId = CreatorUserId,
                DeleteDate = DeleteDate,
                IsAccessibleInOtherDepartments = IsAccessibleInOtherDepartments,
                IsPublicationToArcgisEnabled = IsPublicationToArcgisEnabled,
                MissionId = MissionId,
                PublicationToArcgisPortalGroupsIds = PublicationToArcgisPortalGroupsIds,
                PublicationToArcgisPortalItemName = PublicationToArcgisPortalItemName,
                StreamingMode = StreamingMode,
                ViewportPropertiesJson = ViewportPropertiesJson,
                WasProcessed = WasProcessed,
                WeatherInfoJson = WeatherInfoJson,
            };

            return map;
        }

        /// <summary>
        /// Creates an AddEditInitialMapContract from a Map entity.
        /// </summary>
        public static AddEditInitialMapContract FromEntity(Map map)
        {
            // Mirrors ToEntity, so the same fifteen properties come back and a round trip keeps
            // them. A null map throws NullReferenceException on the first property read.
            return new AddEditInitialMapContract
            {
                MapType = map.MapType,
                Id = map.Id,
                Name = map.Name,
                CreatorDepartmentId = map.CreatorDepartmentId,
                CreatorUserId = map.CreatorUserId,
                DeleteDate = map.DeleteDate,
                IsAccessibleInOtherDepartments = map.IsAccessibleInOtherDepartments,
                IsPublicationToArcgisEnabled = map.IsPublicationToArcgisEnabled,
                MissionId = map.MissionId,
                PublicationToArcgisPortalGroupsIds = map.PublicationToArcgisPortalGroupsIds,
                PublicationToArcgisPortalItemName = map.PublicationToArcgisPortalItemName,
                StreamingMode = map.StreamingMode,
                ViewportPropertiesJson = map.ViewportPropertiesJson,
                WasProcessed = map.WasProcessed,
                WeatherInfoJson = map.WeatherInfoJson
            };
        }
    }
}
