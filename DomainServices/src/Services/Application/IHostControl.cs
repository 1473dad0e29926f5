/*
 * Lets code request a host shutdown or restart with a reason, handle it asynchronously, and query
 * or clear a pending restart.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Services.Application
{
	public enum EHostShutdownReason
	{
		Normal,
		Restart,
		RecreateDatabaseAndRestart
	}
	
	public interface IHostControl
	{
		EHostShutdownReason Reason { get; }
		void RequestShutdown(EHostShutdownReason reason);
		Task HandleShutdownReasonAsync(CancellationToken ct);
		Task PreAppStartupAsync(CancellationToken ct);
		string StartupImportCxdfFilePath { get; }
		bool RestartRequested { get; }
		void ClearRestartRequest();
	}
}
