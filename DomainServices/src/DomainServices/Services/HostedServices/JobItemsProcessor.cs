/*
 * Works through queued job items for each site, as a scheduled hosted service. For every cached
 * site claim it opens a scope, impersonates the site's synchronization user, takes that site's
 * items from the shared container and passes each one to a handler resolved from the scope.
 * Successful items are removed. Failed items stay for a later run unless the processor was built
 * to delete them. The successful results are then passed to an overridable hook.
 */
using DomainServices.Dto.HostedServices;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Common.Logging;
using Common.Services.HostedServices;
using DomainModel.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.HostedServices
{
    public abstract class JobItemsProcessor<JobItemsContainer, JobItemHandler, JobItem, JobItemResult> : BaseHostedService
        where JobItemsContainer : IJobItemsContainer<JobItem>
        where JobItemHandler : IJobItemHandler<JobItem, JobItemResult>
        where JobItem : BaseJobItemDto
        where JobItemResult : BaseJobItemResultDto
    {
        protected readonly IJobItemsContainer<JobItem> jobItemsContainer;
        private readonly IHostedServiceSiteClaimsProvider claimsProvider;
        /// <summary>
        /// When false, a failed item stays in the container and is tried again on the next
        /// execution.
        /// </summary>
        private readonly bool deleteJobItemOnFailure;

        /// <summary>
        /// Does nothing by default. Subclasses can override it to act on a site's successful
        /// results in the same scope.
        /// </summary>
        protected virtual async Task OnJobItemsSuccesfullyCompleted(IServiceScope serviceScope, List<JobItemResult> completedJobItems)
        {
            await Task.FromResult(0);
        }

        public JobItemsProcessor(
            IHostedServiceSiteClaimsProvider claimsProvider,
            IJobItemsContainer<JobItem> jobItemsContainer,
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger,
            bool deleteJobItemOnFailure = false)
            : base(serviceProvider, configuration, logger)
        {
            this.jobItemsContainer = jobItemsContainer;
            this.claimsProvider = claimsProvider;
            this.deleteJobItemOnFailure = deleteJobItemOnFailure;
        }
        protected override async Task ExecuteAction()
        {
            foreach (var claim in await claimsProvider.Get())
            {
                using var scope = serviceProvider.CreateScope();
                var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
                using (securityContextProvider.Impersonate(claim))
                {
                    var itemsToProcess = jobItemsContainer.GetAll(claim.SiteId);

                    // Sites with nothing queued skip handler resolution and the completion hook.
                    if (!itemsToProcess.Any())
                    {
                        continue;
                    }

                    var successfulResults = new List<JobItemResult>();
                    var handler = scope.ServiceProvider.GetRequiredService<JobItemHandler>();

                    // Items are handled one at a time in the order GetAll returned them. An
                    // exception from Handle leaves ExecuteAction, so later items and sites keep
                    // their queued items.
                    foreach (var item in itemsToProcess)
                    {
                        var result = await handler.Handle(item);
                        if (result.Success)
                        {
                            successfulResults.Add(result);
                            // Example: three items where two succeed and deleteJobItemOnFailure is
                            // false. Two are removed, one stays queued, and the hook receives two
                            // results.
                            jobItemsContainer.TryRemove(item.GetKeyId(), item.JobItemId);
                        }
                        else if (deleteJobItemOnFailure)
                        {
                            jobItemsContainer.TryRemove(item.GetKeyId(), item.JobItemId);
                        }
                    }

                    // Called even when every item failed, in which case the list is empty.
                    await OnJobItemsSuccesfullyCompleted(scope, successfulResults);
                }
            }
        }
    }
}
