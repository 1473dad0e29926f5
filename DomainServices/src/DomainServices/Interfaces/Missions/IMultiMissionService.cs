/*
 * Internal, so it is usable only inside this assembly. It navigates parent and child missions and
 * reads mission names and department ids. Child ids arrive as an IAsyncEnumerable, consumed with
 * await foreach.
 */
using System.Linq.Expressions;
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Missions;

using Mission = DomainModel.Entitites.Mission;

internal interface IMultiMissionService
{
    Task<Guid> GetParentMissionId(Guid missionId, bool topMost = false);
    Task<string> GetMissionName(Guid missionId, bool showAlarmKeyword = true, Expression<Func<Mission, string>> selectExpression = null);
    IAsyncEnumerable<Guid> GetChildMissionIds(Guid missionId);
    Task<Guid?> GetDepartmentId(Guid missionId);
}
