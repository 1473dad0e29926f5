/*
 * Runs once in the background at startup. It waits 10 seconds, then calls
 * GeoServerSettingService.SetupGeoServer(force: false) up to 30 times, pausing 10 seconds after
 * each failure. It stops at the first success or when the host shuts down.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace MiviZo.GeoPORTAL.Services;

/// <summary>
/// On startup, configures GeoServer when the GeoPORTAL__GoServerUrl environment variable is set,
/// retrying until the setup succeeds or the attempts run out.
/// </summary>
public class GeoServerSetupHostedService : BackgroundService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger<GeoServerSetupHostedService> _logger;

    public GeoServerSetupHostedService(
        IServiceProvider serviceProvider,
        ILogger<GeoServerSetupHostedService> logger)
    {
        _serviceProvider = serviceProvider;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Only whether this variable is set matters here; its value is not used further in this
        // method.
        var serverUrl = Environment.GetEnvironmentVariable("GeoPORTAL__GoServerUrl");
        if (string.IsNullOrWhiteSpace(serverUrl))
        {
            return;
        }

        // GeoServer may take a while to come up; retry instead of logging one error and giving up.
        try
        {
            await Task.Delay(TimeSpan.FromSeconds(10), stoppingToken);
        }
        catch (OperationCanceledException)
        {
            return;
        }

         // Every failed attempt is followed by a delay, including the 30th. A run where all
         // attempts fail therefore waits 10 + 30 × 10 = 310 seconds, plus the time spent in the
         // attempts, before the final error is logged.
         var delay = TimeSpan.FromSeconds(10);
        const int maxAttempts = 30;
        for (var attempt = 1; attempt <= maxAttempts && !stoppingToken.IsCancellationRequested; attempt++)
        {
            try
            {
                // A new scope per attempt resolves fresh scoped services for each try and disposes
                // them whether the attempt succeeds or throws.
                using var scope = _serviceProvider.CreateScope();
                var setup = scope.ServiceProvider.GetRequiredService<GeoServerSettingService>();
                await setup.SetupGeoServer(force: false);

                _logger.LogInformation("GeoServer bootstrap finished (attempt {Attempt}).", attempt);
                return;
            }
            catch (Exception ex)
            {
                // Any exception counts as a failed attempt and is logged as a warning before the
                // wait, including a cancellation thrown from inside SetupGeoServer.
                _logger.LogWarning(ex, "GeoServer bootstrap attempt {Attempt}/{Max} failed: {Message}", attempt, maxAttempts, ex.Message);

                try
                {
                    await Task.Delay(delay, stoppingToken);
                }
                catch (OperationCanceledException)
                {
                    // Shutdown during the wait ends the service quietly, without logging the final
                    // error.
                    return;
                }
            }
        }

        // Also reached if cancellation is first noticed at the loop check rather than during a
        // delay, in which case fewer than 30 attempts were made.
        _logger.LogError("GeoServer bootstrap gave up after {Max} attempts.", maxAttempts);
    }
}
