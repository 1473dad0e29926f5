/*
 * Imports queued CXDF data in the background. Each run takes data from the shared container and
 * returns if there is none or an earlier run on this instance is still busy. Otherwise it imports
 * under the first site claim's security context. On failure it finishes the import with an error
 * status for the requesting user: validation errors pass their translated messages and are
 * rethrown, while other errors are only logged.
 */
namespace Services.HostedServices;

using Common.Enums;
using DomainServices.Dto;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Logging;
using DomainModel.Security;
using Common.Exceptions;
using System.Collections.Generic;

internal class ImportCxdfHostedService : BaseAgent
{
    private readonly IImportCxdfContainer importCxdfContainer;
    private ICxdfImportService cxdfImportService;
    private IHostedServiceSiteClaimsProvider hostedClaimsProvider;
    private ISecurityContextProvider securityContextProvider;

    protected override string ExecutionIntervalKey => "Jobs:ImportAgent:ExecutionIntervalInMilliseconds";

    /// <summary>
    /// Guards against overlapping runs on this instance. It is set before the import starts and
    /// cleared in finally.
    /// </summary>
    private bool IsWorking { get; set; }

    public ImportCxdfHostedService(
        ISecurityContextProvider securityContextProvider,
        IHostedServiceSiteClaimsProvider claimsProvider,
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger,
        IImportCxdfContainer importCxdfContainer) : base(claimsProvider, serviceProvider, configuration, logger)
    {
        hostedClaimsProvider = claimsProvider;
        this.importCxdfContainer = importCxdfContainer;
        this.securityContextProvider = securityContextProvider;
    }

    protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
    {
        // Null importData means nothing is queued, and the run ends without touching IsWorking.
        var (importData, reactionIfErrorEnum) = importCxdfContainer.GetDataToImport();
        if (importData is null || IsWorking)
        {
            return;
        }

        try
        {
            IsWorking = true;
            cxdfImportService = serviceProvider.GetService<ICxdfImportService>();
            // Only the first claim is used. With no claims the run does nothing and writes no
            // finish status.
            var claim = (await hostedClaimsProvider.Get()).FirstOrDefault();
            if (claim is not null)
            {
                using (securityContextProvider.Impersonate(claim))
                {
                    // A null reaction becomes the enum's default value.
                    await cxdfImportService.Import(importData.Data, reactionIfErrorEnum.GetValueOrDefault(), importData.UserId);
                }
            }
        }
        catch (ValidationErrorException e)
        {
            // Only errors whose client message is a TranslatedClientMessage are passed on. A null
            // Errors gives a null list.
            var translatedClientMessages = e.Errors?.Where(o => o.ClientMessage is TranslatedClientMessage).Select(o => o.ClientMessage as TranslatedClientMessage).ToList();
            await cxdfImportService.FinishImport(ImportStatusResultEnum.Error, translatedClientMessages, importData.UserId);
            // The exception is rethrown after the error status is written, so the caller of Run
            // sees validation failures. finally still clears IsWorking.
            throw;
        }
        catch (Exception ex)
        {
            await cxdfImportService.FinishImport(ImportStatusResultEnum.Error, null, importData.UserId);
            logger.Error(ex);
        }
        finally
        {
            IsWorking = false;
        }
    }
}
