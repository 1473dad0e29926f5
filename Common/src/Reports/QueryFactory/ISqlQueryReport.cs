/*
 * Produces a SQL query report result asynchronously, and the call can be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Common.Reports.QueryFactory
{
	public interface ISqlQueryReport
	{
		Task<SqlQueryReportResult> GetQueryResult(CancellationToken cancellationToken);
	}
}
