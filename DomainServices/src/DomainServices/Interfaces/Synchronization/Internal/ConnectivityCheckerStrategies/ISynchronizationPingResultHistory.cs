/*
 * Exposes a count of failed ping calls, alongside Save for each new result and Reset.
 */
namespace DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;

public interface ISynchronizationPingResultHistory
{
    long NumberOfSubsequentFailedCalls { get; }

    void Save(bool result);

    void Reset();
}
