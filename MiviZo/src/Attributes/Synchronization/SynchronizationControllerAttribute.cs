/*
 * Action filter that runs the action only when the current synchronization strategy reports
 * synchronization as enabled. Otherwise it sets ForbidResult. The strategy is resolved for each
 * request.
 */
using DomainServices.Interfaces.Synchronization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.Attributes.Synchronization
{
    public class SynchronizationControllerAttribute : ActionFilterAttribute
    {
        public override async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var synchronizationStrategyService = context.HttpContext.RequestServices.GetRequiredService<ISynchronizationStrategyService>();
            var strategy = synchronizationStrategyService.GetSynchronizationStrategy();

            // Setting Result without calling next stops the pipeline, so the action never runs.
            if (await strategy.IsSynchronizationEnabled() == false)
            {
                context.Result = new ForbidResult();
            }
            else
            {
                await next.Invoke();
            }
        }
    }
}
