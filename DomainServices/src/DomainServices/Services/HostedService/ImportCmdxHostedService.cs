/*
 * Imports CMDX data queued in a shared container, as an agent that BaseAgent runs once for each
 * site claim. When data is waiting and no import is already running on this instance, it resolves
 * the import service and starts the import. On failure it marks the import as finished with an
 * error status.
 */
using Common;
using Common.Enums;
using Common.Exceptions;
using Common.Logging;
using DomainServices.Dto.Administration.Cmdx;
using DomainServices.Interfaces.Administration.CmdxImport;
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace DomainServices.Services.HostedService
{
    internal class ImportCmdxHostedService : BaseAgent
    {
        private readonly IImportCmdxContainer importCmdxContainer;
        /// <summary>
        /// A per-instance guard, so a run that overlaps with one still in progress returns without
        /// importing.
        /// </summary>
        private bool IsWorking { get; set; }
        private ICmdxImportService cmdxImportService;
        protected override string ExecutionIntervalKey => "Jobs:ImportAgent:ExecutionIntervalInMilliseconds";

        public ImportCmdxHostedService(
            IHostedServiceSiteClaimsProvider claimsProvider,
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger,
            IImportCmdxContainer importCmdxContainer)
            : base(claimsProvider, serviceProvider, configuration, logger)
        {
            this.importCmdxContainer = importCmdxContainer;
        }

        protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
        {
            (CmdxDto importData, ReactionIfErrorEnum? reactionIfErrorEnum) = importCmdxContainer.GetDataToImport();
            // No queued data, or an import already in progress, makes this site's run a no-op.
            if (importData == null || IsWorking) 
            {
                return;
            }

            try
            {
                IsWorking = true;
                // Jeżeli jest synchronizacja kompatybilności nie wolno używać wstrzyknięcia zależności, należy użyć GetService
                cmdxImportService = serviceProvider.GetService<ICmdxImportService>();
                // A missing reaction setting becomes the enum's default value.
                await cmdxImportService.Import(importData, reactionIfErrorEnum.GetValueOrDefault());
            }
            catch (ValidationErrorException ex)
            {
                // Only translated client messages are passed on. If the exception has no error
                // list, messages is null.
                var messages = ex.Errors?
                    .Where(o => o.ClientMessage is TranslatedClientMessage)
                    .Select(o => o.ClientMessage as TranslatedClientMessage)
                    .ToList();
                await cmdxImportService.FinishImport(ImportStatusResultEnum.Error, messages);
                // Validation failures are rethrown with their original stack trace after the
                // import is closed as failed, so BaseAgent's caller sees them.
                ExceptionDispatchInfo.Capture(ex).Throw();
            }
            catch (Exception ex)
            {
                // Other failures close the import with no messages and are only logged, not
                // rethrown.
                await cmdxImportService.FinishImport(ImportStatusResultEnum.Error, null);
                logger.Error(ex);
            }
            finally
            {
                // Cleared in every case so the next run can pick up new data.
                IsWorking = false;
            }
        }
    }
}
