/*
 * Lists the Entity Framework migration history rows of each configured database, merged by the
 * base class into one table from the same fixed query.
 */
using Microsoft.Extensions.Configuration;

namespace Common.Reports.QueryFactory
{
    public class MigrationsQueryReport : BaseSqlQueryReport
    {
        public override string ReportName => "MigrationsQueryReport";

        public MigrationsQueryReport(IConfiguration configruation) : base(configruation)
        {
        }

        public override string GetQuery(params string[] parameters)
        {
            return SqlQueryConstants.MigrationsQuery;
        }
    }
}
