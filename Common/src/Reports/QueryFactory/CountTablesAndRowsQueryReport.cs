/*
 * Reports row counts per table for each configured database, using one fixed query that ignores
 * the database-name parameter the base class passes.
 */
using Microsoft.Extensions.Configuration;

namespace Common.Reports.QueryFactory
{
    public class CountTablesAndRowsQueryReport : BaseSqlQueryReport
    {
        public override string ReportName => "CountTablesAndRowsQueryReport";

        public CountTablesAndRowsQueryReport(IConfiguration configruation) : base(configruation)
        {
        }

        public override string GetQuery(params string[] parameters)
        {
            return SqlQueryConstants.AllTablesAndRowsCount;
        }
    }
}
