/*
 * Copies plain values from a Map entity into get-only properties that are set once, in the
 * constructor. The Mission navigation is the only related entity it reads, and it keeps only the
 * mission's main department station id, so no entity graph is held afterwards.
 */
using System;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;

namespace DomainServices.Contracts.Maps;

using Map = DomainModel.Entitites.Maps.Map;

/// <summary>
/// Contains map properties required by various features.
/// </summary>
/// <remarks>
/// Do not add full-entity graphs (navigations) into the cache here.
/// </remarks>
public class MapPropertiesDto
{
    public Guid Id { get; }
    
    public MapType MapType { get; }
    
    public string Name { get; }
    
    public bool IsAccessibleInOtherDepartments { get; }

    public MapStreamingMode StreamingMode { get; }
    
    public Guid MissionId { get; }

    public Guid SiteId { get; }

    public Guid? CreatorUserId { get; }

    public Guid? CreatorDepartmentId { get; }
    
    public Guid? MissionDepartmentId { get; }
    
    public bool IsPublicationToArcgisEnabled { get; }
    
    public string? PublicationToArcgisPortalGroupsIds { get; }
    
    public string? PublicationToArcgisPortalItemName { get; }
    
    public bool IsMapSupportingGeolocation { get; }

    public MapPropertiesDto(Map map)
    {
        // Rejects a null map with ArgumentNullException before any property is read.
        if (map is null)
        {
            throw new ArgumentNullException(nameof(map));
        }
        
        Id = map.Id;
        SiteId = map.SiteId;
        MapType = map.MapType;
        Name = map.Name;
        IsAccessibleInOtherDepartments = map.IsAccessibleInOtherDepartments;
        StreamingMode = map.StreamingMode;
        MissionId = map.MissionId;
        CreatorUserId = map.CreatorUserId;
        CreatorDepartmentId = map.CreatorDepartmentId;
        IsPublicationToArcgisEnabled = map.IsPublicationToArcgisEnabled;
        PublicationToArcgisPortalGroupsIds = map.PublicationToArcgisPortalGroupsIds;
        PublicationToArcgisPortalItemName = map.PublicationToArcgisPortalItemName;
        IsMapSupportingGeolocation = map.IsMapSupportingGeolocation;
        
        // Reads through the Mission navigation, so Mission must be loaded or lazily loadable. If
        // Mission is null, this throws NullReferenceException after the other properties have
        // already been copied.
        MissionDepartmentId = map.Mission.MainDepartmentStationId;
    }
}
