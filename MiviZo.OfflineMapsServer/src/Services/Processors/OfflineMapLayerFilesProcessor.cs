/*
 * Hosted service for map layer files that gives each run to the processor service for layer
 * formats. It also names its own configuration key for the interval in milliseconds, separate from
 * the one used for map files.
 */
using Common.Enums;
using Common.Logging;
using Common.Services.HostedServices;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Infrastructure;
using MiviZo.OfflineMapsServer.Interfaces.Services.Processors;
using Microsoft.Extensions.Configuration;


namespace MiviZo.OfflineMapsServer.Services.Processors
{
	/// <summary>
	/// Serwis przetwarzający pliki warstw offline na potrzeby innych systemów
	/// </summary>
	public class OfflineMapLayerFilesProcessor : BaseHostedService
	{
		#region Fields

		private readonly IOfflineMapsServerFilesProcessorService<OfflineMapLayerFormatEnum> processorService;

		#endregion

		#region Constructors

		public OfflineMapLayerFilesProcessor(ILogger logger, IServiceProvider serviceProvider, IConfiguration configuration, IOfflineMapsServerFilesProcessorService<OfflineMapLayerFormatEnum> processorService)
			: base(serviceProvider, configuration, logger)
		{
			this.processorService = processorService;
		}

		#endregion

		#region BaseHostedService

		protected override string ExecutionIntervalKey => "OfflineMapsServer:OfflineMapLayerFilesProcessor:ExecutionIntervalInMilliseconds";

		/// <summary>
		/// Passes the processor's task through unawaited. Failures inside a processing pass are
		/// caught and logged by ExecuteProcessingAsync itself, so they do not propagate out of this
		/// call.
		/// </summary>
		protected override Task ExecuteAction()
		{
			return processorService.ExecuteProcessingAsync();
		}

		#endregion
	}
}
