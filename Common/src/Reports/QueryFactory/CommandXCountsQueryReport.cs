/*
 * Runs each fixed count query against one named database and keeps each result as its own table
 * instead of merging them.
 */
using Common.Constans;
using Common.Reports.Extensions;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using System.Data;

namespace Common.Reports.QueryFactory
{
    public class CommandXCountsQueryReport : BaseSqlQueryReport
    {
        public override string ReportName => "CommandXCountsQueryReport";

        public CommandXCountsQueryReport(IConfiguration configruation) : base(configruation)
        {
        }

        public override async Task<SqlQueryReportResult> GetQueryResult(CancellationToken cancellationToken)
        {
            List<DataTable> dt = new List<DataTable>();
            foreach (var sqlQuery in SqlQueryConstants.CommandXCountsQueries)
            {
                // A fresh connection is taken and disposed for every query, because the using
                // block closes it when the iteration ends.
                using (var connection = configuration.GetSpecificSqlConnection(DBNames.COMMANDX_WEB_DBNAME))
                {
                    SqlCommand command = new SqlCommand(sqlQuery, connection);
                    await connection.OpenAsync(cancellationToken);
                    DataTable dataTable = new DataTable();
                    dataTable.Load(await command.ExecuteReaderAsync(cancellationToken));

                    dt.Add(dataTable);
                }
            }

            // The single table is null, so DbReportService adds only this list of tables to the
            // CSV.
            return new SqlCountQueryResult(ReportName, null, dt);
        }

        /// <summary>
        /// The GetQueryResult override above builds its commands from the constant list, so it
        /// never consults this empty text.
        /// </summary>
        public override string GetQuery(params string[] parameters)
        {
            return string.Empty;
        }
    }
}
