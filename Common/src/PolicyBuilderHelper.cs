/*
 * Creates Polly retry policies that wait a fixed delay between tries. One retries only SQL Server
 * deadlock errors; the other retries while a call returns a null or empty string.
 */
using Microsoft.Data.SqlClient;
using Polly;
using Polly.Retry;
using System;

namespace Common
{
    public static class PolicyBuilderHelper
    {
        /// <summary>
        /// Other exceptions, including other SqlException numbers, pass through at once. With the
        /// defaults an action runs up to four times.
        /// </summary>
        public static AsyncRetryPolicy GetAsyncRetryPolicyOnSqlDeadlock(int retryCount = 3, double sleepDurationInMilliseconds = 100)
        {
            return Policy.Handle<Exception>(e =>
            {
                var sqlException = e as SqlException;
                return sqlException != null && sqlException.Number == SqlExceptionCodes.Deadlock;
            }).WaitAndRetryAsync(retryCount, _ => TimeSpan.FromMilliseconds(sleepDurationInMilliseconds));
        }

        /// <summary>
        /// With the defaults a call runs up to six times; if every result is empty, the last empty
        /// result is returned.
        /// </summary>
        public static AsyncRetryPolicy<string> GetAsyncRetryPolicyOnEmptyResult(int retryCount = 5, double sleepDurationInMilliseconds = 500)
        {
            return Policy
                .HandleResult<string>((e) => string.IsNullOrEmpty(e))
                .WaitAndRetryAsync(retryCount, _ => TimeSpan.FromMilliseconds(sleepDurationInMilliseconds));
        }

        private static class SqlExceptionCodes
        {
            public const int Deadlock = 1205;
        }
    }
}
