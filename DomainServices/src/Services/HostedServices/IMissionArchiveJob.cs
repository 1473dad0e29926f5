/*
 * Runs mission archiving when enabled or for a given hour window, and reports its settings and
 * running state.
 */
using System.Threading.Tasks;
using DomainServices.Settings.AppSettings.Types;

namespace Services.HostedServices
{
    public interface IMissionArchiveJob
    {
        Task<bool> RunIfEnabled();
        Task<bool> RunArchiveCycle(int hoursForArchiving);
        Task<MissionArchiveSettings> GetSettings();
        bool IsRunning();
    }
}
