/*
 * A report result that carries several separate tables besides the optional single one, so each
 * count query stays its own block.
 */
using System.Collections.Generic;
using System.Data;

namespace Common.Reports.QueryFactory
{
    public class SqlCountQueryResult : SqlQueryReportResult
    {
        public IEnumerable<DataTable> DataTables { get; private set; }

        public SqlCountQueryResult(string reportName, DataTable dataTable, IEnumerable<DataTable> dataTables) : base(reportName, dataTable)
        {
            DataTables = dataTables;
        }
    }
}
