/*
 * Reads and updates a victim's current map position, looked up by its telemetry id. The read
 * projects matching victims straight into the position contract inside the query. The write path
 * validates the telemetry id, looks up the victim's Id, then loads the victim with its injuries
 * and extended properties. It copies the victim into an edit contract with the four position
 * fields replaced and passes that to the victim service.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

public class VictimPositionRestApiService : IVictimPositionRestApiService
{
    private readonly IRepository<Victim> victimRepository;
    private readonly IVictimService victimService;

    public VictimPositionRestApiService(IRepository<Victim> victimRepository, IVictimService victimService)
    {
        this.victimRepository = victimRepository;
        this.victimService = victimService;
    }

    /// <summary>
    /// Returns null when no victim carries this telemetry id; no uniqueness check is made here.
    /// </summary>
    public async Task<VictimPositionRestApiContract?> GetByResourceTelemetryId(string telemetryId)
    {
        return await victimRepository.GetAll()
            .Where(o => o.TelemetryId == telemetryId)
            .Select(o => new VictimPositionRestApiContract()
            {
                ExternalTimestamp = o.ExternalTimestamp,
                MapAddress = o.CurrentMapAddress,
                MapLatitude = (decimal?)o.CurrentMapLatitude,
                MapLongitude = (decimal?)o.CurrentMapLongitude,
                TelemetryId = o.TelemetryId
            })
            .FirstOrDefaultAsync();
    }

    private async Task<OperationResultContract> UpdatePosition(VictimPositionRestApiContract contract, Guid victimId)
    {
        // Injuries and extended properties are loaded with the victim, as the edit contract built
        // from it reads both.
        var victim = victimRepository.GetSingleById(victimId, new[] { "Injuries", "ExtendedProperties.Property" });

        // The contract starts from the loaded victim, so fields other than the timestamp and
        // position keep their stored values.
        var editVictimContract = new EditSingleVictimContract(victim)
        {
            ExternalTimestamp = contract.ExternalTimestamp,
            CurrentMapAddress = contract.MapAddress,
            CurrentMapLatitude = (double?)contract.MapLatitude,
            CurrentMapLongitude = (double?)contract.MapLongitude
        };

        return await victimService.EditSingleAsync(editVictimContract, contract.ExternalTimestamp);
    }

    /// <summary>
    /// Returns normally only when exactly one victim has the telemetry id; two or more, or none,
    /// throw InvalidOperationException.
    /// </summary>
    private async Task ValidateTelemetryId(string telemetryId)
    {
        var countOfTrackers = await victimRepository.GetAll()
            .Where(o => o.TelemetryId == telemetryId)
            .CountAsync();

        if (countOfTrackers > 1)
        {
            throw new InvalidOperationException($"TelemetryId {telemetryId} is used in more than one Victim.");
        }

        var victimExists = await victimRepository.GetAll()
            .Where(o => o.TelemetryId == telemetryId)
            .AnyAsync();

        if (!victimExists)
        {
            throw new InvalidOperationException($"Victim with telemetryId: {telemetryId} does not exists in system");
        }
    }

    /// <summary>
    /// Only an existing victim is updated; an unmatched telemetry id throws rather than creating
    /// one.
    /// </summary>
    public async Task<OperationResultContract> AddOrUpdateByTelemetryId(VictimPositionRestApiContract contract, string telemetryId)
    {
        // Validation must come first, so the single-row query below finds exactly one victim.
        await ValidateTelemetryId(telemetryId);

        var victimId =
            await victimRepository
                .GetAll()
                .Where(o => o.TelemetryId == telemetryId)
                .Select(o => o.Id)
                .SingleOrDefaultAsync();

        return await UpdatePosition(contract, victimId);
    }
}
