/*
 * Base for background jobs that loop instead of using a timer. StartAsync launches a thread-pool
 * task that calls ExecuteAction repeatedly until the start token is cancelled. After each run,
 * successful or failed, the loop pauses for the interval. Runs never overlap, because each waits
 * for the previous one plus the delay. The interval comes from ExecutionIntervalKey in
 * configuration, defaulting to 10000 ms; zero or negative skips the loop entirely.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace Common.Services.HostedServices
{
    public abstract class BaseHostedServiceWithSyncWait : IHostedService
    {
        private const int DefaultExecutionIntervalInMilliseconds = 10000;
        
        protected readonly IServiceProvider serviceProvider;
        protected readonly ILogger logger;
        
        protected abstract string ExecutionIntervalKey { get; }
        private int ExecutionInterval { get; }

        public BaseHostedServiceWithSyncWait(
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger)
        {
            this.logger = logger;
            this.serviceProvider = serviceProvider;
            // ExecutionIntervalKey is a virtual call made before the subclass constructor body
            // runs, so its override must not rely on subclass fields.
            this.ExecutionInterval = GetServiceExecutionInterval(configuration);
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            if (ExecutionInterval > 0)
            {
                _ = Task.Run(() => StartExecution(cancellationToken));
            }
            
            return Task.CompletedTask;
        }

        private async Task StartExecution(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    await ExecuteAction();
                }
                catch (Exception ex)
                {
                    // A failed iteration must not end the loop; the next run follows after the interval.
                    logger.Error(ex);
                }
                // Wait blocks the pool thread for the whole interval, and cancellation is seen
                // only after the delay ends, so a cancelled token can take up to one interval plus
                // the current run to end the loop.
                Task.Delay(ExecutionInterval).Wait();
            }
        }

        /// <summary>
        /// Does not end the loop; only cancelling the token passed to StartAsync does.
        /// </summary>
        public Task StopAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }
        
        protected abstract Task ExecuteAction();

        private int GetServiceExecutionInterval(IConfiguration configuration)
        {
            var interval = configuration.GetValue<int?>(ExecutionIntervalKey);

            return interval ?? DefaultExecutionIntervalInMilliseconds;
        }
    }
}
