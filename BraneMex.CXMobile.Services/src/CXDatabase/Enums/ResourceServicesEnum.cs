namespace BraneMex.CXMobile.Services.CXDatabase.Enums
{
    /// <summary>
    /// Used to provide a more generic handling of individually broadly named resources; for example, 
    /// in case there are various water rescue services, the skin code can determine and handle specific
    /// responsibilities or reporting pathways on its own, while everything below the surface is handled
    /// in a matrix of possibilities.
    /// </summary>
    public enum ResourceServicesEnum
    {
        /// <summary>
        /// Fire & Rescue. Should only be assigned to resources of the fire department.
        /// </summary>
        Fire = 1,

        /// <summary>
        /// Urban Search and Rescue. Not a much tested service type.
        /// </summary>
        Usar = 2,

        /// <summary>
        /// Rescue. In Germany and Austria the "RD" services have a dedicated ServiceType.
        /// </summary>
        EMS = 3,

        /// <summary>
        /// Typically, all police units are assigned to this ServiceType, including technical units and other specialisms.
        /// </summary>
        Police = 4,

        /// <summary>
        /// Some skins feel the need to separately assign an Army service type.
        /// </summary>
        Army = 5,

        /// <summary>
        /// Anything can be added here, typically this option is used for special-scenario missions including up to all possible
        /// service providers. If "All" is desired, the skin code must explicitly handle the difference between a specific special-
        /// case service provider and a resource with "Other" as its Service Provider.
        /// </summary>
        Other = 6,

        /// <summary>
        /// Prefer Other unless absolutely required.
        /// </summary>
        All = 7
    }
}
