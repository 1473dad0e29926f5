using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.FilterModels;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Read-only roles, listed whole or by role function and department.
/// </summary>
public interface IRoleRestApiService : IBaseFilterGetRestApiService<RoleRestApiContract, RoleFilterModel>
{
}
