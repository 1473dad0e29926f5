using Microsoft.EntityFrameworkCore.Diagnostics;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace DomainModel.Interceptors
{
    /// <summary>
    /// Logs connection opens and failures that take longer than half a second, measured from when
    /// this interceptor was constructed or from its previous event.
    /// </summary>
    public class ConnectionInterceptor : DbConnectionInterceptor
    {
        private DbInterceptorPerformanceLogger dbInterceptorPerfromanceLogger;

        public ConnectionInterceptor(global::Common.Logging.ILogger logger)
        {
            // One timer per interceptor instance, started here and restarted by each logging call,
            // so every later call measures time since the previous one.
            dbInterceptorPerfromanceLogger = new DbInterceptorPerformanceLogger(logger);
        }

        public override void ConnectionFailed(DbConnection connection, ConnectionErrorEventData eventData)
        {

            // The connection state is passed as the extra log text, so a slow failure entry shows
            // the state the connection was left in.
            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("ConnectionInterceptor", connection.State.ToString());

            base.ConnectionFailed(connection, eventData);
        }

        public override Task ConnectionFailedAsync(DbConnection connection, ConnectionErrorEventData eventData, CancellationToken cancellationToken = default)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("ConnectionInterceptor", connection.State.ToString());

            return base.ConnectionFailedAsync(connection, eventData, cancellationToken);
        }

        public override void ConnectionOpened(DbConnection connection, ConnectionEndEventData eventData)
        {

            // Each logging call restarts the timer, so a later open reports the time since the
            // previous event.
            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("ConnectionInterceptor", connection.State.ToString());

            base.ConnectionOpened(connection, eventData);
        }


        public override Task ConnectionOpenedAsync(DbConnection connection, ConnectionEndEventData eventData, CancellationToken cancellationToken = default)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("ConnectionInterceptor", connection.State.ToString());

            return base.ConnectionOpenedAsync(connection, eventData, cancellationToken);
        }

    }
}
