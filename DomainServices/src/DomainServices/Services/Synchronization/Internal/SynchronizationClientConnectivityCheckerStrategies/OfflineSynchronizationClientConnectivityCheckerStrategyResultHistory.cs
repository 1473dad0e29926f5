/*
 * Remembers only the time of the most recent failed connection. It reports whether that failure
 * still falls within a configurable quiet period.
 */
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationClientConnectivityCheckerStrategies;

public class OfflineSynchronizationClientConnectivityCheckerStrategyResultHistory : IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory
{
    private readonly              IConfiguration configuration;
    private const int                          DefaultRequiredTimespanWithoutFailedConnectionInSeconds = 30;
    private string RequiredTimespanWithoutFailedConnectionInSecondsKey => $"SynchronizationSettings:OfflineConnectivityCheckerStrategy:RequiredTimespanWithoutFailedConnectionInSeconds";
    private DateTime?                          dateOfLastFailedConnection;


    public OfflineSynchronizationClientConnectivityCheckerStrategyResultHistory(IConfiguration configuration)
    {
        this.configuration = configuration;
    }

    /// <summary>
    /// Successes are ignored, so a failure is cleared only by time passing, not by later successful
    /// results.
    /// </summary>
    public void Add(bool result)
    {
        if (!result)
        {
            this.dateOfLastFailedConnection = DateTime.UtcNow;
        }
    }

    /// <summary>
    /// Returns false if no failure was ever recorded. The period is read from configuration on
    /// every call and defaults to 30 seconds: a failure 20 seconds ago gives true, one 31 seconds
    /// ago gives false.
    /// </summary>
    public bool IsAnyFailedResultRecently()
    {
        if(this.dateOfLastFailedConnection.HasValue)
        {
            var secondsSinceLastFailedConnection = configuration.GetValue(RequiredTimespanWithoutFailedConnectionInSecondsKey, DefaultRequiredTimespanWithoutFailedConnectionInSeconds);
            return (DateTime.UtcNow - this.dateOfLastFailedConnection.Value).TotalSeconds < secondsSinceLastFailedConnection;
        }
        
        return false;
    }
}
