/*
 * Reports the file sizes of each configured database. The base class passes each connection's
 * database name, and that name becomes the filter of the size query.
 */
using Common.Reports.Extensions;
using Microsoft.Extensions.Configuration;

namespace Common.Reports.QueryFactory
{
    public class DBSizeQueryReport : BaseSqlQueryReport
    {
        public override string ReportName => "DBSizeQueryReport";

        public DBSizeQueryReport(IConfiguration configruation) : base(configruation)
        {
        }

        public override string GetQuery(params string[] parameters)
        {
            return SqlQueryConstants.BuildQueryForDbSize(parameters.FirstOrDefault());
        }
    }
}
