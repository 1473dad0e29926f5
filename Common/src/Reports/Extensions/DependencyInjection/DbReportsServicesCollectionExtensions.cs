/*
 * Registers every concrete ISqlQueryReport type found in this assembly as a scoped
 * ISqlQueryReport, plus the report service, so resolving IEnumerable<ISqlQueryReport> yields one
 * instance of each.
 */
using System.Linq;
using Common.Reports.QueryFactory;
using Microsoft.Extensions.DependencyInjection;

namespace Common.Reports.Extensions.DependencyInjection
{
    public static class DbReportsServicesCollectionExtensions
    {
        public static IServiceCollection AddQueryReports(this IServiceCollection services)
        {
            var thisAssembly = typeof(DbReportsServicesCollectionExtensions).Assembly;
            // Only this assembly is scanned; report types defined in other assemblies must be
            // registered separately.
            thisAssembly.GetTypes().Where(c => c.IsAssignableTo(typeof(ISqlQueryReport))
                                               && !c.IsInterface
                                               && !c.IsAbstract)
                .ToList()
                .ForEach(type =>
                {
                    services.AddScoped(typeof(ISqlQueryReport), type);
                });

            services.AddScoped<IDbReportService, DbReportService>();

            return services;
        }
    }
}
