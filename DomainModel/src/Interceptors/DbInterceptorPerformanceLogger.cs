using System.Diagnostics;

namespace DomainModel.Interceptors
{
    /// <summary>
    /// Measures time from construction to the first LogIfIsLongRunning call and writes a
    /// performance entry when that exceeds half a second.
    /// </summary>
    public class DbInterceptorPerformanceLogger
    {
        private readonly global::Common.Logging.ILogger logger;
        private readonly Stopwatch stopWatch;
        private const double MinTimeSpanForLongRunningInSeconds = 0.5;

        public DbInterceptorPerformanceLogger(global::Common.Logging.ILogger logger)
        {
            this.logger = logger;
            stopWatch = new Stopwatch();
            stopWatch.Start();
        }

        public void LogIfIsLongRunning(string name, string additionalInfo = "")
        {
            // Stopping without resetting means repeat calls report the same elapsed value; a new
            // instance is needed to measure again.
            stopWatch.Stop();
            // Strictly greater than 0.5 seconds, so exactly 0.5 is not logged; a null logger
            // disables logging.
            if (logger != null && stopWatch.Elapsed.TotalSeconds > MinTimeSpanForLongRunningInSeconds)
            {
                // Extra info goes on its own line only when given.
                logger.Performance($"{name}, elapsed: {stopWatch.Elapsed.TotalSeconds}s {(string.IsNullOrEmpty(additionalInfo) ? string.Empty : "\n" + additionalInfo)}");
            }
        }
    }
}
