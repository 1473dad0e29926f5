/*
 * Creates or updates a stored API user from an incoming contract. An existing record is found by
 * id when the contract carries one, otherwise by host name. A match has its host name, credentials
 * and modified time overwritten; with no match, a new record is built and added.
 */
using MiviZo.RestApi;
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.BranemexLive;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.BranemexLive
{
    internal class BraneMexLiveApiUserService : IBraneMexLiveApiUserService
    {
        private readonly IRepository<BraneMexLiveApiUser> repository;

        public BraneMexLiveApiUserService(IRepository<BraneMexLiveApiUser> repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// On update the dateCreated argument is ignored and the stored creation time stays; it is
        /// only used when a new record is created, with the current UTC time as fallback.
        /// </summary>
        public async Task<BraneMexLiveApiUser> AddOrUpdate(BranemexLiveApiUserContract contract, DateTime? dateCreated = null)
        {
            // A contract with an id is matched only by that id, never by host name, so an id with
            // no stored record leads to an insert under that same id.
            var existingUser = contract.Id != null
                ? repository.GetFirstOrDefault(x => x.Id == contract.Id.Value)
                : repository.GetFirstOrDefault(x => x.HostName == contract.HostName);

            if (existingUser != null)
            {
                existingUser.HostName = contract.HostName;
                existingUser.Username = contract.Username;
                existingUser.Password = contract.Password;
                existingUser.DateModified = DateTime.UtcNow;
                repository.Update(existingUser);
                return existingUser;
            }

            // A caller-supplied id is kept, so a record can be recreated under a known key;
            // otherwise a fresh Guid is generated.
            var newUser = new BraneMexLiveApiUser
            {
                Id = contract.Id ?? Guid.NewGuid(),
                HostName = contract.HostName,
                Username = contract.Username,
                Password = contract.Password,
                DateCreated = dateCreated ?? DateTime.UtcNow,
                DateModified = DateTime.UtcNow
            };
            await repository.AddAsync(newUser);
            return newUser;
        }
    }
}
