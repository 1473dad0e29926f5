/*
 * Carries one synchronization client's mission-access settings: whether department-station access
 * applies and to which stations, whether ELS and only-active missions synchronize, whether a full
 * synchronization runs, the site, and whether the client is always offline.
 */
using MediatR;

namespace DomainServices.Contracts.Synchronization.DepartmentStations;

public class SynchronizationSetClientMissionAccessContract
{
    public bool UseDepartmentMissionAccess { get; set; }
    public bool OnlyActiveMissionSynchronization { get; set; }
    public bool AllowElsMissionSynchronization { get; set; }
    public bool FullSynchronization { get; set; }
    public List<Guid> DepartmentStationsIds { get; set; }

    public Guid SiteId { get; set; }
    public string SynchronizationClientName { get; set; }
    public bool IsAlwaysOffline { get; set; }

    /// <summary>
    /// Parameter order differs from property order, so callers must pass arguments by position with
    /// care. The stations list is stored as a reference, so later changes to the caller's list are
    /// seen here.
    /// </summary>
    public SynchronizationSetClientMissionAccessContract(string synchronizationClientName,
        bool useDepartmentMissionAccess,
        List<Guid> departmentStationsIds,
        bool allowElsMissionSynchronization,
        Guid siteId,
        bool isAlwaysOffline,
        bool onlyActiveMissionSynchronization,
        bool fullSynchronization)
    {
        SynchronizationClientName = synchronizationClientName;
        AllowElsMissionSynchronization = allowElsMissionSynchronization;
        UseDepartmentMissionAccess = useDepartmentMissionAccess;
        DepartmentStationsIds = departmentStationsIds;
        SiteId = siteId;
        OnlyActiveMissionSynchronization = onlyActiveMissionSynchronization;
        IsAlwaysOffline = isAlwaysOffline;
        FullSynchronization = fullSynchronization;
    }
}
