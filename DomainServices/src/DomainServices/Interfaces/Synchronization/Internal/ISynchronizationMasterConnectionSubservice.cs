/*
 * Two parameterless initializers, one for broker data and one for distributed broker data.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationMasterConnectionSubservice
{
    Task InitializeBrokerData();

    Task InitializeDistributedBrokerData();
}
