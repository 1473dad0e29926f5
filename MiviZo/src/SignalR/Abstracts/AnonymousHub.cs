/*
 * Abstract hub that adds nothing beyond BaseHub; derived hubs get all their behavior from it.
 */
namespace MiviZo.SignalR.Abstracts;

public abstract class AnonymousHub : BaseHub
{
    protected AnonymousHub()
    {
    }
}
