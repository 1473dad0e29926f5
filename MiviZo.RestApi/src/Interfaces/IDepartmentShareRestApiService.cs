using MiviZo.RestApi.Contracts.Department;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Department shares of a mission; every call is scoped to the mission.
/// </summary>
public interface IDepartmentShareRestApiService : IBaseMissionRestApiService<DepartmentShareRestApiContract>
{
}
