/*
 * Batches change signals into timed passes. MarkChange starts a one-shot timer, and when it fires
 * the notifier gets the site claims from the provider and runs Execute once per claim inside an
 * impersonated security context. MarkChange calls made while the timer is already counting do not
 * restart it, so with NotificationTime 1000, marks at 0, 200 and 500 ms yield one pass at about
 * 1000 ms. NotificationTime is read in the base constructor, so a derived class must return it
 * without relying on its own constructor having run.
 */
using MiviZo.SignalR.SiteFiltering;
using DomainModel.Security;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Notifiers.Base;
using Framework.Exceptions;
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Timers;


namespace MiviZo.SignalR.Abstracts;

public abstract class IntervalSitedClientNotifier<THub> : IIntervalSitedClientNotifier, IDisposable where THub : TopicHub
{
    private readonly IHostedServiceSiteClaimsProvider hostedServiceSiteClaimsProvider;
    private readonly ISecurityContextProvider securityContextProvider;
    private System.Timers.Timer notificationTimer;


    public abstract int NotificationTime { get; }
    public abstract Task Execute();
    private bool shouldRunNotificationTimer = false;

    protected IntervalSitedClientNotifier(ITopicHubContext<THub> hubContext, IHostedServiceSiteClaimsProvider hostedServiceSiteClaimsProvider, ISecurityContextProvider securityContextProvider)
    {
        this.hostedServiceSiteClaimsProvider = hostedServiceSiteClaimsProvider;
        this.securityContextProvider = securityContextProvider;

        notificationTimer = new()
        {
            Interval = NotificationTime,
            AutoReset = false,
            Enabled = false
        };
        notificationTimer.Elapsed += NotificationTimer_Elapsed!;
    }

    private async void NotificationTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        try
        {
            // An exception anywhere in the pass ends it, skipping the remaining claims, and is
            // discarded.
            foreach (var claim in (await hostedServiceSiteClaimsProvider.Get()))
            {
                using (securityContextProvider.Impersonate(claim))
                {
                    await Execute();
                }
            }
        }
        catch (Exception)
        {
        }

        // A MarkChange during the pass finds the one-shot timer disabled and restarts it, and the
        // flag then leaves it running; otherwise the timer stays stopped.
        if (!shouldRunNotificationTimer)
        {
            notificationTimer.Stop();
        }

        shouldRunNotificationTimer = false;
    }


    public void MarkChange()
    {
        shouldRunNotificationTimer = true;
        if (!notificationTimer.Enabled)
        {
            notificationTimer.Start();
        }
    }

    public void Dispose()
    {
        notificationTimer.Dispose();
        notificationTimer = null!;
    }
}
