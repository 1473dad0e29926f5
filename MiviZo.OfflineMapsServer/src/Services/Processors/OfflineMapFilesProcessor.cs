/*
 * Hosted service whose action hands each run to the processor service for map formats. Its only
 * other override names the configuration key that holds the execution interval in milliseconds.
 */
using Common.Enums;
using Common.Logging;
using Common.Services.HostedServices;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services.Processors;
using Microsoft.Extensions.Configuration;


namespace MiviZo.OfflineMapsServer.Services.Processors
{
	/// <summary>
	/// Serwis przetwarzający pliki map offline na potrzeby innych systemów
	/// </summary>
	public class OfflineMapFilesProcessor : BaseHostedService
	{
		#region Fields

		private readonly IOfflineMapsServerFilesProcessorService<OfflineMapFormatEnum> processorService;

		#endregion

		#region Constructors

		public OfflineMapFilesProcessor(ILogger logger, IServiceProvider serviceProvider, IConfiguration configuration, IOfflineMapsServerFilesProcessorService<OfflineMapFormatEnum> processorService)
			: base(serviceProvider, configuration, logger)
		{
			this.processorService = processorService;
		}

		#endregion

		#region BaseHostedService

		protected override string ExecutionIntervalKey => "OfflineMapsServer:OfflineMapFilesProcessor:ExecutionIntervalInMilliseconds";

		/// <summary>
		/// Returns the processor's task without awaiting it, so any failure surfaces to whoever
		/// awaits the task. ExecuteProcessingAsync catches exceptions from its own work and logs
		/// those that are not I/O errors.
		/// </summary>
		protected override Task ExecuteAction()
		{
			return processorService.ExecuteProcessingAsync();
		}

		#endregion
	}
}
