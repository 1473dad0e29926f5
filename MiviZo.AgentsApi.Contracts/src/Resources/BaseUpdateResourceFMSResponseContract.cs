/*
 * Reports the outcome of an FMS update for one monitoring id.
 */
using DomainModel.Enums;

namespace MiviZo.AgentsApi.Contracts.Resources
{
    public class BaseUpdateResourceFMSResponseContract
    {
        public int MonitoringId { get; set; }
        public ResourceUpdateResultEnum FMSResultEnum { get; set; }

        public BaseUpdateResourceFMSResponseContract()
        {
        }

        /// <summary>
        /// Sets the result to Unknown, whereas the parameterless constructor leaves the enum's
        /// default value.
        /// </summary>
        public BaseUpdateResourceFMSResponseContract(int monitoringId)
        {
            MonitoringId = monitoringId;
            FMSResultEnum = ResourceUpdateResultEnum.Unknown;
        }
    }
}
