/*
 * Marks an MVC action or controller for virus scanning. For that, MVC asks this factory for a
 * filter, and the factory resolves IVirusScanActionFilter from the request's service provider.
 */
using DomainServices.Interfaces.Administration.VirusScanner;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public sealed class VirusScanAttribute : Attribute, IFilterFactory
    {
        /// <summary>
        /// Returning false tells MVC not to cache the filter. CreateInstance therefore runs for
        /// each use, and the service's registered lifetime decides which instance is used.
        /// </summary>
        public bool IsReusable => false;

        public IFilterMetadata CreateInstance(IServiceProvider serviceProvider)
        {
            // GetRequiredService throws InvalidOperationException when no IVirusScanActionFilter
            // is registered.
            return serviceProvider.GetRequiredService<IVirusScanActionFilter>();
        }
    }
}
