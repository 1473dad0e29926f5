/*
 * Abstract root for the program's SignalR hubs; its constructor only calls the Hub base.
 */
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Abstracts;

public abstract class BaseHub : Hub
{
    protected BaseHub() : base()
    {
    }
}
