/*
 * Bridges the generic host's start and stop calls to the injected host control, so startup
 * preparation runs when the host starts and shutdown-reason handling runs when it stops.
 */
using System.Diagnostics;
using Microsoft.Extensions.Hosting;

namespace Services.Application;

public sealed class HostLifecycleService : IHostedService
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IHostControl hostControl;

    public HostLifecycleService(IHostControl hostControl)
    {
        this.hostControl = hostControl;
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        return hostControl.PreAppStartupAsync(cancellationToken);
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        return hostControl.HandleShutdownReasonAsync(cancellationToken);
    }
}
