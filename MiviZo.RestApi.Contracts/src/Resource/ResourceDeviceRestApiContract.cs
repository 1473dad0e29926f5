/*
 * Pairs a resource device's MonitoringId with its OPTA value.
 */
namespace MiviZo.RestApi.Contracts.Resource
{
	public class ResourceDeviceRestApiContract
	{
		public string MonitoringId { get; set; }
		public string OPTA { get; set; }

	}
}
