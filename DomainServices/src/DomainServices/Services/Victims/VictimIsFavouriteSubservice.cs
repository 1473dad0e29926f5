/*
 * Sets or clears one role's favourite mark on a victim by adding or deleting a
 * VictimFavouriteForRole row, then publishes a synchronization event carrying the victim's mission
 * id and the row's SiteId. Update picks AddFavourite or DeleteFavourite from contract.Value. Both
 * branches do nothing unless a RoleId is given and GetMissionId yields a mission.
 */
using Common.Attributes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Victims
{
    internal class VictimIsFavouriteSubservice : IVictimIsFavouriteSubservice
    {
        private readonly IRepository<VictimFavouriteForRole> victimFavouriteForRoleRepository;
        private readonly IRepository<Victim> victimRepository;
        private readonly IVictimSynchronizationSubservice victimSynchronizationSubservice;

        public VictimIsFavouriteSubservice(
            IRepository<VictimFavouriteForRole> victimFavouriteForRoleRepository,
            IRepository<Victim> victimRepository,
            IVictimSynchronizationSubservice victimSynchronizationSubservice)
        {
            this.victimFavouriteForRoleRepository = victimFavouriteForRoleRepository;
            this.victimRepository = victimRepository;
            this.victimSynchronizationSubservice = victimSynchronizationSubservice;
        }


        /// <summary>
        /// Returns true for every role and victim, so Update always goes on to add or delete.
        /// </summary>
        public bool CanUpdateFavouriteFlag(Guid? roleId, Guid? victimId)
        {
            return true;
        }


        /// <summary>
        /// update is favourite flag
        /// </summary>
        /// <param name="contract"></param>
        /// <returns></returns>
        public async Task<OperationResultContract> Update(VictimIsFavouriteContract contract)
        {
            if(!CanUpdateFavouriteFlag(contract.RoleId , contract.VictimId))
            {
                return new OperationResultContract(false, "");
            }
            // Value false deletes and Value true adds, so the same contract drives both
            // directions.
            if (!contract.Value)
            {
                await DeleteFavourite(contract);
            }
            else
            {
                await AddFavourite(contract);
            }
            // Reports success even when the branch skipped its work, for example when RoleId is
            // null or the victim has no mission.
            return new OperationResultContract(true, "");
        }
        private async Task AddFavourite(VictimIsFavouriteContract contract)
        {
            if (contract.RoleId.HasValue)
            {
                var victimFavouriteForRole = new VictimFavouriteForRole
                {
                    RoleId = contract.RoleId.Value,
                    VictimId = contract.VictimId,
                };
                // The mission id is looked up before writing so the row is stored only when the
                // event can also be published.
                var missionId = await GetMissionId(contract.VictimId);
                if(missionId.HasValue)
                {
                    await victimFavouriteForRoleRepository.AddAsync(victimFavouriteForRole);
                    // Passes the new row's SiteId as it stands after AddAsync.
                    await victimSynchronizationSubservice.PublishIsFavouriteVictimEvent(contract, missionId.Value, DateTime.UtcNow, victimFavouriteForRole.SiteId);
                }
            }
        }
        private async Task DeleteFavourite(VictimIsFavouriteContract contract)
        {
            if (contract.RoleId.HasValue)
            {
                // Takes only the first matching row, so one call deletes at most one favourite for
                // the pair.
                var favouriteVictimToRemove = await victimFavouriteForRoleRepository.GetFirstOrDefaultAsync(fm => fm.VictimId == contract.VictimId && fm.RoleId == contract.RoleId);
                var missionId = await GetMissionId(contract.VictimId);
                if (favouriteVictimToRemove != null && missionId.HasValue)
                {
                    await victimFavouriteForRoleRepository.DeleteAsync(favouriteVictimToRemove);
                    await victimSynchronizationSubservice.PublishIsFavouriteVictimEvent(contract, missionId.Value, DateTime.UtcNow, favouriteVictimToRemove.SiteId);
                }
            }
        }
        private async Task<Guid?> GetMissionId(Guid victimId)
        {
            // SingleAsync throws when no victim or more than one victim has this id, so a missing
            // victim ends in an exception rather than a null mission id.
            return await victimRepository.GetMany(x => x.Id == victimId).Select(x => x.MissionId).SingleAsync();
        }
    }
}
