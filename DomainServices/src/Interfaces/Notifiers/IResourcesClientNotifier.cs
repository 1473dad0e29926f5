/*
 * Declares client notifications for changed resources and resource groups, both using
 * ResourceChangedEvent.
 */
using System.Threading.Tasks;
using ChangeEvents;


namespace Interfaces.Notifiers
{
    public interface IResourcesClientNotifier
    {
        Task ResourceChanged(ResourceChangedEvent resourceChanged);

        Task ResourceGroupChanged(ResourceChangedEvent resourceChanged);
    }
}
