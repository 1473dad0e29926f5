/*
 * Base for background jobs driven by a timer in the .NET host. The constructor reads a millisecond
 * interval from configuration under the subclass's ExecutionIntervalKey, falling back to
 * GetDefaultExecutionIntervalInMilliseconds. A zero or negative value creates no timer, so
 * StartAsync then does nothing. Each tick runs ExecuteAction. A one-slot semaphore drops ticks
 * that arrive while a run is still going, and exceptions are logged instead of escaping.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace Common.Services.HostedServices
{
    public abstract class BaseHostedService : IHostedService, IDisposable
    {
        private const int DefaultExecutionIntervalInMilliseconds = 10000;
        
        protected readonly System.Timers.Timer ExecutionTimer;
        protected readonly IServiceProvider serviceProvider;
        protected readonly ILogger logger;
        
        private readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Keeps the 10000 default when the configured interval is not positive, since the
        /// constructor returns before assigning it.
        /// </summary>
        protected readonly int JobExecutionIntervalInMilliseconds = DefaultExecutionIntervalInMilliseconds;

        protected abstract string ExecutionIntervalKey { get; }

        protected BaseHostedService(
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger)
        {
            this.logger = logger;
            this.serviceProvider = serviceProvider;

            // ExecutionIntervalKey and the default getter are virtual calls made before the
            // subclass constructor body runs, so overrides must not rely on subclass fields.
            var executionInterval = GetServiceExecutionInterval(configuration);

            if (executionInterval <= 0) return;
            
            this.JobExecutionIntervalInMilliseconds = executionInterval;
            ExecutionTimer = new System.Timers.Timer(executionInterval);
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            if (ExecutionTimer != null)
            {
                // System.Timers.Timer repeats by default, so this fires every interval until
                // StopAsync.
                ExecutionTimer.Elapsed += async (sender, args) => await StartExecution();
                ExecutionTimer.Start();
            }

            return Task.CompletedTask;
        }

        private async Task StartExecution()
        {
            // A zero timeout returns false at once while a previous run holds the slot, so that
            // tick is skipped rather than queued.
            if (!await semaphoreSlim.WaitAsync(0))
            {
                return;
            }

            try
            {
                await ExecuteAction();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            // Stops new ticks only; a run already in progress is not awaited.
            ExecutionTimer?.Stop();
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            ExecutionTimer?.Dispose();
        }

        protected abstract Task ExecuteAction();
        protected virtual int GetDefaultExecutionIntervalInMilliseconds() => DefaultExecutionIntervalInMilliseconds;

        private int GetServiceExecutionInterval(IConfiguration configuration)
        {
            var interval = configuration.GetValue<int?>(ExecutionIntervalKey);

            return interval ?? GetDefaultExecutionIntervalInMilliseconds();
        }
    }
}
