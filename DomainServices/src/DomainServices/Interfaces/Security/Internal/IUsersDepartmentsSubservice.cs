/*
 * Declares asynchronous department queries by login plus site, by user id, or for the current
 * user, and two id-list overloads, one parameterless and one taking a user session contract.
 */
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security.Internal;

public interface IUsersDepartmentsSubservice
{
    Task<IEnumerable<LoginDepartmentContract>> GetUserDepartmentsByLoginAndSite(string login, string site);

    Task<IEnumerable<LoginDepartmentContract>> GetUserDepartmentsByUserId(Guid userId);

    Task<IEnumerable<LoginDepartmentContract>> GetCurrentUserDepartments();

    Task<bool> HasUserAnyDepartmentsAsync(string login, string site);

    /// <summary>
    /// Unlike the other login-based queries, the department id sits between login and site here.
    /// </summary>
    Task<bool> IsUserInDepartmentAsync(string login, Guid departmentId, string site);

    Task<List<Guid>> GetIdOfCurrentDepartmentWithItsChildren();

    Task<List<Guid>> GetIdOfCurrentDepartmentWithItsChildren(UserSessionContract userSessionContract);
}
