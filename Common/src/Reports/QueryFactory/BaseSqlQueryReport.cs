/*
 * Base for reports that run one query against every connection from configuration and merge all
 * rows into one table. A subclass supplies the report name and the query text. GetQuery receives
 * the connection's database name as its first parameter.
 */
using Common.Reports.Extensions;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Common.Reports.QueryFactory
{
    public abstract class BaseSqlQueryReport : ISqlQueryReport
    {
        protected readonly IConfiguration configuration;

        public abstract string ReportName { get; }

        public abstract string GetQuery(params string[] parameters);

        protected BaseSqlQueryReport(IConfiguration configruation)
        {
            configuration = configruation;
        }

        public virtual async Task<SqlQueryReportResult> GetQueryResult(CancellationToken cancellationToken)
        {
            DataTable dt = new DataTable();
            var sqlConnections = configuration.GetAllSqlConnections();

            foreach (var connection in sqlConnections)
            {
                // Each connection is disposed once its query has run, so every configured
                // connection is opened and used only once per call.
                using (var sqlConnection = connection)
                {
                    var query = GetQuery(sqlConnection.Database);
                    using (var command = new SqlCommand(query, sqlConnection))
                    {
                        await sqlConnection.OpenAsync(cancellationToken);
                        // Load adds each database's rows to the same table, so the result holds
                        // the rows of every connection, in connection order.
                        dt.Load(await command.ExecuteReaderAsync(cancellationToken));
                    }
                }
            }

            return new SqlQueryReportResult(ReportName, dt);
        }
    }
}
