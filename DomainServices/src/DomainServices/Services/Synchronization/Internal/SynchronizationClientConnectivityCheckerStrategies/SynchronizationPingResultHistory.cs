/*
 * Counts consecutive failed pings and resets the count to zero on any success. For example, fail,
 * fail, succeed leaves 0.
 */
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationClientConnectivityCheckerStrategies;

public class SynchronizationPingResultHistory : ISynchronizationPingResultHistory
{
    public long NumberOfSubsequentFailedCalls { get; private set; }

    public void Save(bool result)
    {
        if (result)
        {
            this.Reset();
        }
        else
        {
            this.NumberOfSubsequentFailedCalls++;
        }
    }

    public void Reset()
    {
        this.NumberOfSubsequentFailedCalls = 0;
    }
}
