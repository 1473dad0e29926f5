namespace DomainModel.Entitites;

using global::Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using global::Common.Enums;
using DomainModel.Common;
using Enums;
using Framework.DataAccess.Entities;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a predefined map layer. 
/// It can be an ArcGIS Map or Service from Url or file.
/// It will be connected to a <see cref="MapPredefinedLayerGroup"/> which is maintained as a Dictionary for Operators in the Cockpit (only in NCS).
/// </summary>
[SimpleEntitySync]
[AdministrativeEntitySync]
[Table(nameof(MapPredefinedLayer))]
[Index(nameof(Name), nameof(GroupId), nameof(SiteId), IsUnique = true)]
public class MapPredefinedLayer : DictionaryItem
{
    /// <summary>
    /// Gets or sets date and time of deletion. 
    /// This value is null if the entity have not been deleted.
    /// </summary>
    public DateTime? DeleteDate { get; set; }

    /// <summary>
    /// Gets or sets the layer url for accessing the arcgis map service, feature service from other servers.
    /// </summary>
    public string? Url { get; set; }

    /// <summary>
    /// Gets or sets the file name  of a layer that has been uploaded. Can be [tile][image] layer file.
    /// </summary>
    public string? FileName { get; set; }

    /// <summary>
    /// Gets or sets the PortalItemId of an ArcGIS Online map layer (can be a layer, a service, or a map).
    /// </summary>
    public string? PortalItemId { get; set; }

    /// <summary>
    /// Gets or sets the <see cref="MapPredefinedLayerGroup"/> id (in what group this predefined layer is)
    /// If null the predefined map layer will be in no group.
    /// </summary>
    public Guid? GroupId { get; set; }

    /// <summary>
    /// Gets or sets the <see cref="PredefinedMapLayerTypeEnum"/>. (What is this layer)
    /// It could be a [Tile] server layer, [Image] server, [File] server layer that was uploaded by the operator, [Arcgis Online Map Service]
    /// Tile Server layer - is only layer type that was tested and confirmed.
    /// It should be used as a priority layer type for external Map servers.
    /// </summary>
    public PredefinedMapLayerTypeEnum LayerType { get; set; }

    /// <summary>
    /// Gets or sets the flag if this layer should be loaded automatically on a map or not.
    /// </summary>
    public bool LoadAutomaticallyOnMap { get; set; }

    /// <summary>
    /// Gets or sets the layer processing status (if it was file layer and not a url layer).
    /// The layer could be loaded as a url file(.tpk, .tif, .kmz, etc...)
    /// The layer also could be loaded with url to external server () (WMS for tile layer [Server]/WMTS for tile layer [Server])
    /// If it is not url file layer - LayerProcessingStatus is null.
    /// If it is a url file layer - the Status of the processing for this layer on the Offline Map File Server.
    /// Getting Converted url from api, to re-create the layer on the map.
    /// </summary>
    public OfflineMapsServerFileStatusEnum? LayerProcessingStatus { get; set; }

    /// <summary>
    /// Gets or sets the offline maps server file name (saved on the offline maps server).
    /// If it is not url file layer - OfflineMapsServerFileName is null.
    /// If it is a url file layer - the name of the processing file(.zip)/or source file(kmz/tile/image) on the Offline Map File Server.
    /// Converting the layer from the file on Offline Map File Server.
    /// </summary>
    public string? OfflineMapsServerFileName { get; set; }

    /// <summary>
    /// Gets or sets the flag if this layer will be visible on the map from the start.
    /// </summary>
    public bool? Visible { get; set; }

    /// <summary>
    /// Gets or sets the a comma separated string with the visible sublayers id's
    /// </summary>
    public string? VisibleSublayers { get; set; }

    /// <summary>
    /// Gets or sets the arcgis online layer type.
    /// </summary>
    public string? ArcGISOnlineLayerType { get; set; }

    /// <summary>
    /// Gets or sets the Layer type for NCS layers from the URL. 
    /// </summary>
    public LayerFromUrlTypeEnum? LayerFromUrlType { get; set; }

    /// <summary>
    /// Gets or sets the HydrantsLayerType for NCS hydrants layers from the URL. 
    /// </summary>
    public HydrantsLayerTypeEnum? HydrantsLayerType { get; set; }

    /// <summary>
    /// Gets or sets the GridLayerType for NCS Grid layers from the URL.
    /// </summary>
    public GridLayerTypeEnum? GridLayerType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this layer is from the cockpit settings map (to load it only once and place as a first layer, or should be removed and the cockpit settings layer loaded..).
    /// </summary>
    public bool IsCockpitLayer { get; set; }

    /// <summary>
    /// Gets or sets the urlLayerType string.
    /// </summary>
    public string? UrlLayerType { get; set; }

    /// <summary>
    /// Gets or sets the user name needed to open wms service.
    /// </summary>
    public string? UserName { get; set; }

    /// <summary>
    /// Gets or sets the password needed to open wms service.
    /// </summary>
    public string? Password { get; set; }

    /// <summary>
    /// Gets or sets the password Salt.
    /// </summary>
    public string? PasswordSalt { get; set; }
}
