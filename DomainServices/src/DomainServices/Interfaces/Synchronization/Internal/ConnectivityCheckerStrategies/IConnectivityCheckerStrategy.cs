/*
 * Contract for one connectivity check that callers await; it returns no result value.
 */
namespace DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;

public interface IConnectivityCheckerStrategy
{
    Task CheckConnectivity();
}
