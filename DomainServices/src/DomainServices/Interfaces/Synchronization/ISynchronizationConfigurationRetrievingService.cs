/*
 * Reads the latest configuration as an entity. Separately, it produces an export contract typed as
 * the form input base class.
 */
using System.Threading.Tasks;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Synchronization;

public interface ISynchronizationConfigurationRetrievingService
{
    Task<SynchronizationConfiguration> GetLatestConfiguration();

    Task<SynchronizationConfigurationFormInputContractBase    >
        GetSynchronizationConfigurationToExport();
}
