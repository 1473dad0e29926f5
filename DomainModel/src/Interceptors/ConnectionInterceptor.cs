using Microsoft.EntityFrameworkCore.Diagnostics;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace DomainModel.Interceptors
{
    /// <summary>
    /// Logs connection opens and failures that take longer than half a second, measured from when
    /// this interceptor was constructed.
    /// </summary>
    public class ConnectionInterceptor : DbConnectionInterceptor
    {
        private DbInterceptorPerformanceLogger dbInterceptorPerfromanceLogger;

        public ConnectionInterceptor(global::Common.Logging.ILogger logger)
        {
            // One timer per interceptor instance, started here and never restarted, so every later
            // call measures time since construction.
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

            // After the first logging call the timer is stopped, so later opens report the same
            // frozen elapsed time.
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
