using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Enum for base map types
    /// </summary>
    [GenerateClientEnum]
    public enum BaseMapType
    {
        /// <summary>
        /// ArcgisPortalItem
        /// </summary>
        ArcgisPortalItem = 1,
        /// <summary>
        /// LayerAsBasemap
        /// </summary>
        LayerAsBasemap = 2,
        /// <summary>
        /// OfflineFileAsBasemap
        /// </summary>
        OfflineFileAsBasemap = 3,
        /// <summary>
        /// GeoPortalBasemap
        /// </summary>
        GeoPortalBasemap = 4,
        Document = 5,
    }
}
