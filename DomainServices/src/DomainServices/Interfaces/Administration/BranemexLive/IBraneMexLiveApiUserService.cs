/*
 * Adds or updates an API user from a contract and returns the resulting entity. The creation date
 * is optional.
 */
using MiviZo.RestApi;
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Administration.BranemexLive;

public interface IBraneMexLiveApiUserService
{
    Task<BraneMexLiveApiUser> AddOrUpdate(BranemexLiveApiUserContract contract, DateTime? dateCreated = null);
}
