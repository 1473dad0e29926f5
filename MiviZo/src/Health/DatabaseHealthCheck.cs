/*
 * Probes whether the database can be reached by running a trivial SELECT 1 through the data
 * context. Success gives Healthy. Any exception, including cancellation, gives Unhealthy with the
 * exception attached.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DomainModel;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Diagnostics.HealthChecks;

namespace MiviZo.Health {
    public class DatabaseHealthCheck : IHealthCheck {
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;

        public DatabaseHealthCheck(IDataContextProvider<DataEntitiesContext> dataContextProvider) {
            _dataContextProvider = dataContextProvider;
        }

        public async Task<HealthCheckResult> CheckHealthAsync(HealthCheckContext context, CancellationToken cancellationToken = new CancellationToken()) {
            try {
                // Only the round trip matters here; the query's result is discarded.
                await _dataContextProvider.Get().Database.ExecuteSqlRawAsync("SELECT 1;", cancellationToken)
                                          .ConfigureAwait(false);

                return HealthCheckResult.Healthy();
            }
            catch (Exception e) {
                return HealthCheckResult.Unhealthy("Database is not available", e);
            }
        }
    }
}
