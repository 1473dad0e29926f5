using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps;

namespace DomainServices.Dto.Maps;

/// <summary>
/// Represents data transfer object (DTO) for updating the map properties.
/// </summary>
public class UpdateMapPropertiesDto
{
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets or sets the map identifier.
    /// </summary>
    public Guid MapId { get; set; }

    /// <summary>
    /// Gets or sets the map name.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the map is accessible in other departments.
    /// </summary>
    public bool? IsAccessibleInOtherDepartments { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the publication of the map to ArcGIS Portal is enabled.
    /// </summary>
    public bool IsPublicationToArcgisEnabled { get; set; }

    /// <summary>
    /// Gets or sets the identifiers of groups into which the map should be published to ArcGIS Portal.
    /// </summary>
    public string? PublicationToArcgisPortalGroupsIds { get; set; }

    /// <summary>
    /// Gets or sets the name of the ArcGIS Portal item containing the map.
    /// </summary>
    public string? PublicationToArcgisPortalItemName { get; set; }

    /// <summary>
    /// Gets or sets the date the map was modified.
    /// </summary>
    public DateTime? DateModified { get; set; }
    #endregion
}
