using Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization.Helpers;

/// <summary>
/// Category sets used when filtering synchronization events.
/// </summary>
public class SynchronizationEventHelper
{
    /// <summary>
    /// A public mutable field: a caller could reassign or change its one element for everyone.
    /// </summary>
    public static SynchronizationEventCategory[] RemovedEventCategories = new[] { SynchronizationEventCategory.Unknown };
    
    /// <summary>
    /// A new array is built on every read, so callers cannot change the shared set.
    /// </summary>
    public static SynchronizationEventCategory[] NonSuspendableEventCategories => new[]
    {
        SynchronizationEventCategory.System,
        SynchronizationEventCategory.Session,
    };

    /// <summary>
    /// Events of these categories are resolved on the master but not published again to the clients:
    /// unknown events and the synchronization protocol events between one client and the master.
    /// </summary>
    public static SynchronizationEventCategory[] UnresolvableEventCategories => new[]
    {
        SynchronizationEventCategory.Unknown,
        SynchronizationEventCategory.Synchronization,
    };

    /// <summary>
    /// Event types that are not published again, whatever their category.
    /// </summary>
    public static SynchronizationEventType[] UnresolvableEventTypes => Array.Empty<SynchronizationEventType>();
}
