/*
 * Runs each injected report in turn and collects its tables in order. A report's single table is
 * added when present, and a count report also adds all of its separate tables. The whole list is
 * written as CSV into a memory stream, and those bytes are returned.
 */
using Common.Constans;
using Common.Reports.Extensions;
using Common.Reports.QueryFactory;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using System.Data;

namespace Common.Reports
{
    public class DbReportService : IDbReportService
    {
        private readonly IEnumerable<ISqlQueryReport> _sqlReports;
        private readonly string _filePath = "DbReportService.csv";

        public DbReportService(IEnumerable<ISqlQueryReport> sqlReports)
        {
            _sqlReports = sqlReports;
        }

        public async Task<byte[]> GetDbReportInformation(CancellationToken cancellationToken)
        {
            List<DataTable> dataTables = new List<DataTable>();

            foreach(var query in _sqlReports)
            {
                var result = await query.GetQueryResult(cancellationToken);
                if(result.DataTable != null)
                {
                    dataTables.Add(result.DataTable);
                }

                // A count result can carry a single table and a list at once; both are added, the
                // single table first.
                if(result is SqlCountQueryResult sqlCountQueryResult)
                {
                    dataTables.AddRange(sqlCountQueryResult.DataTables);
                }
            }

            using var ms = new MemoryStream();
            dataTables.CreateCSV(ms);

            return ms.ToArray();
        }
    }
}
