/*
 * Reports the outcome of a GPS update for one monitoring id.
 */
using DomainModel.Enums;

namespace MiviZo.AgentsApi.Contracts.Resources
{
    public class BaseUpdateResourceGPSResponseContract
    {
        public int MonitoringId { get; set; }
        public ResourceUpdateResultEnum GPSResultEnum { get; set; }

        public BaseUpdateResourceGPSResponseContract()
        {
        }

        /// <summary>
        /// Sets the result to Unknown, whereas the parameterless constructor leaves the enum's
        /// default value.
        /// </summary>
        public BaseUpdateResourceGPSResponseContract(int monitoringId)
        {
            MonitoringId = monitoringId;
            GPSResultEnum = ResourceUpdateResultEnum.Unknown;
        }
    }
}
