/*
 * Times the gaps between transaction events in Entity Framework Core and logs the slow ones. Each
 * hook (use, commit, rollback and failure, in sync and async form) passes only its fixed name to
 * one DbInterceptorPerformanceLogger, then returns the base result unchanged. That logger's
 * stopwatch is restarted by every call, so each event measures time since the previous event on
 * this instance, whichever transaction it came from.
 */
using Microsoft.EntityFrameworkCore.Diagnostics;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace DomainModel.Interceptors
{
    /// <summary>
    /// Logs transaction commits, rollbacks, failures and uses that take longer than half a second,
    /// measured from when this interceptor was constructed or from its previous event.
    /// </summary>
    public class TransactionInterceptor : DbTransactionInterceptor
    {
        /// <summary>
        /// Created once and shared by all eight hooks, so their measurements form one chain.
        /// </summary>
        private DbInterceptorPerformanceLogger dbInterceptorPerfromanceLogger;

        public TransactionInterceptor(global::Common.Logging.ILogger logger)
        {
            // The timer starts here and is restarted by each logging call, so each later event
            // reports the time since the previous one.
            dbInterceptorPerfromanceLogger = new DbInterceptorPerformanceLogger(logger);
        }

        /// <summary>
        /// No additional info is passed, so the logged line holds only the name and the elapsed
        /// seconds.
        /// </summary>
        public override void TransactionFailed(DbTransaction transaction, TransactionErrorEventData eventData)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            base.TransactionFailed(transaction, eventData);
        }

        /// <summary>
        /// In the async hooks the timing is checked and logged synchronously before the base task
        /// is returned.
        /// </summary>
        public override Task TransactionFailedAsync(DbTransaction transaction, TransactionErrorEventData eventData, CancellationToken cancellationToken = default)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            return base.TransactionFailedAsync(transaction, eventData, cancellationToken);
        }

        public override void TransactionCommitted(DbTransaction transaction, TransactionEndEventData eventData)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            base.TransactionCommitted(transaction, eventData);
        }



        public override Task TransactionCommittedAsync(DbTransaction transaction, TransactionEndEventData eventData, CancellationToken cancellationToken = default)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            return base.TransactionCommittedAsync(transaction, eventData, cancellationToken);
        }

        /// <summary>
        /// Using a transaction restarts the timer, so a commit 0.7 s later logs 0.7 s, while one
        /// after 0.3 s logs nothing.
        /// </summary>
        public override DbTransaction TransactionUsed(DbConnection connection, TransactionEventData eventData, DbTransaction result)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            return base.TransactionUsed(connection, eventData, result);
        }


        public override ValueTask<DbTransaction> TransactionUsedAsync(DbConnection connection, TransactionEventData eventData, DbTransaction result, CancellationToken cancellationToken = default)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            return base.TransactionUsedAsync(connection, eventData, result, cancellationToken);
        }

        /// <summary>
        /// Every hook passes the same name, so the log line does not say whether a rollback,
        /// commit, use or failure was slow.
        /// </summary>
        public override void TransactionRolledBack(DbTransaction transaction, TransactionEndEventData eventData)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            base.TransactionRolledBack(transaction, eventData);
        }

        public override Task TransactionRolledBackAsync(DbTransaction transaction, TransactionEndEventData eventData, CancellationToken cancellationToken = default)
        {

            dbInterceptorPerfromanceLogger.LogIfIsLongRunning("TransactionInterceptor");

            return base.TransactionRolledBackAsync(transaction, eventData, cancellationToken);
        }
    }
}
