using System.Diagnostics;

namespace DomainModel.Interceptors
{
    /// <summary>
    /// Measures time from construction, or from the previous LogIfIsLongRunning call, to each
    /// LogIfIsLongRunning call and writes a performance entry when that exceeds half a second.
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
            // Stopped to read the elapsed value, then restarted below, so the next call measures
            // from this one.
            stopWatch.Stop();
            // Strictly greater than 0.5 seconds, so exactly 0.5 is not logged; a null logger
            // disables logging.
            if (logger != null && stopWatch.Elapsed.TotalSeconds > MinTimeSpanForLongRunningInSeconds)
            {
                // Extra info goes on its own line only when given.
                logger.Performance($"{name}, elapsed: {stopWatch.Elapsed.TotalSeconds}s {(string.IsNullOrEmpty(additionalInfo) ? string.Empty : "\n" + additionalInfo)}");
            }
            stopWatch.Restart();
        }
    }
}
