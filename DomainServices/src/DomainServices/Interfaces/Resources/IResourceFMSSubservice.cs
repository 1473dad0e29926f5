using System.Linq.Expressions;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Resources;

/// <summary>
/// Changes and queries FMS statuses of mission resources.
/// </summary>
public interface IResourceFMSSubservice
{
    /// <summary>
    /// Setting ignorePermissions to true bypasses permission checks, so reserve it for internal or
    /// system calls. writeHistory false changes the status without a history entry.
    /// </summary>
    Task<MissionResource> ChangeFMSStatus(ChangeResourcesFMSContract contract, bool ignorePermissions = false, bool writeHistory = true);
    List<EnumImageContract<global::Common.Enums.EntityEnums.FMSResourceStatusEnum>> FMSStatusesShouldChangeToPreviusValue();
    /// <summary>
    /// The optional predicate narrows the mission resources beyond the search contract. Null
    /// applies no extra filter.
    /// </summary>
    Task<List<GetResourcesFMSContract>> GetResourcesFMS(GetResourcesFMSSearchContract contract, Expression<Func<MissionResource, bool>>? predicate = null);
    GetResourcesFMSContract GetResourceFMS(Guid missionResourceId);
    Task<List<ResourceFmsHistoryContract>> GetMissionResourceFMSHistory(Guid missionResourceId);
}
