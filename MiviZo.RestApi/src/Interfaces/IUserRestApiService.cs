/*
 * Extends the read-only base service for users with a check for an API user.
 */
using MiviZo.RestApi.Contracts.User;

namespace MiviZo.RestApi.Interfaces;

public interface IUserRestApiService : IBaseGetRestApiService<UserRestApiContract>
{
    Task<bool> HasApiUser();
}
