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
}
