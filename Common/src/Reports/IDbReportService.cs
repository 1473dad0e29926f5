/*
 * Returns database report information as a byte array, and the call can be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Common.Reports
{
	public interface IDbReportService
	{
		Task<byte[]> GetDbReportInformation(CancellationToken cancellationToken);
	}
}
