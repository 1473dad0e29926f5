/*
 * An immutable pair of a report name and its result table. The table is null when a subclass
 * carries its data elsewhere.
 */
using System.Data;

namespace Common.Reports.QueryFactory
{
    public class SqlQueryReportResult
    {
        public string ReportName { get; private set; }
        public DataTable DataTable { get; private set; }

        public SqlQueryReportResult(string reportName, DataTable dataTable)
        {
            ReportName = reportName;
            DataTable = dataTable;
        }
    }
}
