/*
 * Holds a system-wide named mutex for the current license activation and records the outcome in
 * IActivationMutexStateProvider. Timer ticks call StartExecution, which lets at most one
 * ExecuteAction run at a time. ExecuteAction takes the mutex, marks the activation valid, then
 * polls every 10 seconds until the mutex name derived by GetMutexId changes; it then releases the
 * mutex and returns, so a later tick starts over.
 */
using Common.Interfaces;
using Common.Logging;
using DomainServices.Interfaces.Security.Licenses;
using Licensing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Security.Cryptography;
using System.Timers;
using Timer = System.Timers.Timer;

namespace DomainServices.Services.Administration.Licenses
{
    public class ActivationMutexAgent : IHostedService, IDisposable
    {
        private readonly Timer executionTimer;
        private readonly IConfiguration configuration;
        private readonly IServiceProvider serviceProvider;
        private readonly ILogger logger;

        /// <summary>
        /// When true in configuration, StartAsync never starts the timer, so no check runs and the
        /// state provider keeps whatever it held.
        /// </summary>
        public bool IsApplicationInTestExecutionMode =>
            configuration.GetValue<bool>("StartupSettings:TestExecutionMode");

        private const int mutexWaitOneTimeoutInMilliseconds = 5000;
        /// <summary>
        /// Gate with one slot; StartExecution takes it without waiting, so ticks that arrive while
        /// a check is looping return at once instead of starting a second one.
        /// </summary>
        private readonly SemaphoreSlim semaphoreSlim = new(1, 1);
        private const int taskDelayBetweenNextCheckInMilliseconds = 10_000;


        public ActivationMutexAgent(
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger)
        {
            this.logger = logger;
            this.configuration = configuration;
            this.serviceProvider = serviceProvider;
            // A new System.Timers.Timer has a 100 ms interval and auto-reset on, so the first tick
            // comes soon after start; StartExecution then switches the interval to 10 seconds.
            executionTimer = new Timer();
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            if (!IsApplicationInTestExecutionMode)
            {
                executionTimer.Elapsed += async (_, _) => await StartExecution();
                executionTimer.Start();
            }

            return Task.CompletedTask;
        }

        private async Task StartExecution()
        {
            executionTimer.Interval = taskDelayBetweenNextCheckInMilliseconds;
            if (!semaphoreSlim.Wait(0))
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

        protected async Task ExecuteAction()
        {
            var activationMutexStateProvider = serviceProvider.GetService<IActivationMutexStateProvider>()!;
            var mutexId = await GetMutexId();
            // No activation: null marks the state as unknown rather than invalid.
            if (string.IsNullOrEmpty(mutexId))
            {
                activationMutexStateProvider.SetIsValid(null);
                return;
            }

            try
            {
                // initiallyOwned is false, so ownership comes only from WaitOne below; the Global\
                // prefix makes the name visible across sessions on Windows.
                using var mutex = new Mutex(false, mutexId, out _);
                var hasHandle = false;
                try
                {
                    try
                    {
                        hasHandle = mutex.WaitOne(mutexWaitOneTimeoutInMilliseconds, false);
                        if (!hasHandle)
                        {
                            activationMutexStateProvider.SetIsValid(false);
                            logger.Info("Activation is already in use");
                            return;
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        hasHandle = true;
                    }

                    activationMutexStateProvider.SetIsValid(true);
                    // The loop ends only when GetMutexId returns a different name, including an
                    // empty one when the activation is removed.
                    while (true)
                    {
                        await Task.Delay(taskDelayBetweenNextCheckInMilliseconds);
                        using var scope = serviceProvider.CreateScope();
                        if (await GetMutexId() != mutexId)
                        {
                            logger.Info("Activation has been changed");
                            break;
                        }
                    }
                }
                finally
                {
                    if (hasHandle)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (Exception ex)
            {
                activationMutexStateProvider.SetIsValid(false);
                logger.Error(ex);
            }
        }

        private async Task<string> GetMutexId()
        {
            using var scope = serviceProvider.CreateScope();
            var licenseManager = scope.ServiceProvider.GetRequiredService<ILicenseManager>();
            var activation = await licenseManager.GetActivation();
            if (activation is not null)
            {
                // Any change to database name, MAC address list or license hash yields a different
                // name.
                string raw = activation.DatabaseName + string.Join(",", activation.MacAddresses) + activation.LicenseHash;
                using var sha256 = SHA256.Create();
                var hashBytes = sha256.ComputeHash(System.Text.Encoding.UTF8.GetBytes(raw));
                string safeName = Convert.ToBase64String(hashBytes);
                // SHA-256 gives 32 bytes, or 44 base64 characters; characters invalid in file
                // names, such as '/', are removed.
                safeName = string.Concat(safeName.Split(Path.GetInvalidFileNameChars()));
                return @"Global\" + safeName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Stops further ticks only; a loop already running in ExecuteAction is not interrupted.
        /// </summary>
        public Task StopAsync(CancellationToken cancellationToken)
        {
            executionTimer.Stop();
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            executionTimer.Dispose();
        }
    }
}
