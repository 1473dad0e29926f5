/*
 * Declares one parameterless member returning a list of victim triage locations.
 */
using MiviZo.RestApi.Contracts.Victim;

namespace MiviZo.RestApi.Interfaces;

public interface IVictimTriageLocationRestApiService
{
    Task<List<VictimTriageLocationRestApiContract>> Get();
}
