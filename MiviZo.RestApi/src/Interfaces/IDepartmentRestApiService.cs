using MiviZo.RestApi.Contracts.Department;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Departments (department stations): read, add and update.
/// </summary>
public interface IDepartmentRestApiService : IBaseRestApiService<DepartmentRestApiContract>
{
}
