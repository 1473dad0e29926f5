/*
 * Works out the next victim number for one mission and prefix by reading existing victims from the
 * injected repository.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Linq;

namespace DomainServices.Services.Victims
{
    internal class VictimNumberSubservice : IVictimNumberSubservice
    {
        private readonly IRepository<Victim> victimRepository;

        public VictimNumberSubservice(IRepository<Victim> victimRepository)
        {
            this.victimRepository = victimRepository;
        }

        public int GetNextVictimNumber(string numberPrefix, Guid missionId)
        {
            // Casting to int? makes Max give null instead of throwing when no victims match, so
            // the first number is 1; with existing numbers 1, 2 and 5 the result is 6.
            int maxNumber = victimRepository.GetAll()
                .Where(v => v.MissionId == missionId && v.NumberPrefix == numberPrefix)
                .Max(v => (int?)v.Number) ?? 0;

            return maxNumber + 1;
        }
    }
}
