/*
 * Records boolean check results and answers whether any recent result was a failure.
 */
namespace DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;

public interface IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory
{
    void Add(bool result);

    bool IsAnyFailedResultRecently();
}
