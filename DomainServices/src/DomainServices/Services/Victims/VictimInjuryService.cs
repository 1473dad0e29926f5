/*
 * Brings a victim's stored injury points in line with an incoming set by comparing exact X and Y
 * coordinates. Stored points missing from the set are deleted, incoming points not yet stored are
 * added, and matching points are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Victims;

internal class VictimInjuryService(
    IRepository<VictimInjuryPoint> victimInjuryPointRepository)
    : IVictimInjuryService
{
    /// <summary>
    /// Throws on a null set, and an empty set deletes all of the victim's points. Every call that
    /// does not throw returns a successful result.
    /// </summary>
    public OperationResultContract SynchronizeVictimInjuries(Guid victimId, IEnumerable<VictimInjuryPointContract> injuries)
    {
        if (injuries == null)
        {
            throw new ArgumentNullException(nameof(injuries));
        }

        // sinhronizacija povreda zrtve na slici
        var victimInjuries = victimInjuryPointRepository.GetMany(i => i.VictimId == victimId).ToList();

        var victimInjuriesToRemove = victimInjuries.
            Where(v => injuries.Any(c => c.X == v.X && c.Y == v.Y) == false).ToList();
        // Two incoming points with the same new coordinates both pass this filter, so each gets
        // its own row.
        var victimInjuriesToAdd = injuries.
            Where(c => victimInjuries.Any(v => v.X == c.X && v.Y == c.Y) == false).ToList();

        // brisanje povreda
        foreach (var victimInjury in victimInjuriesToRemove)
        {
            victimInjuryPointRepository.Delete(victimInjury);
        }

        // dodavanje povreda
        foreach (var victimInjury in victimInjuriesToAdd)
        {
            victimInjuryPointRepository.Add(new VictimInjuryPoint
            {
                X = victimInjury.X,
                Y = victimInjury.Y,
                VictimId = victimId,
            });
        }

        return new OperationResultContract(true);
    }
}
