/*
 * Combines the FMS and GPS update outcomes for one monitoring id with a resource-add flag.
 */
using DomainModel.Enums;

namespace MiviZo.AgentsApi.Contracts.Resources
{
    public class ResourceUpdateResponseContract
    {
        public int MonitoringId { get; set; }
        public ResourceUpdateResultEnum FMSResultEnum { get; set; }
        public ResourceUpdateResultEnum GPSResultEnum { get; set; }
        public bool ResourceAddResult { get; set; }

        public ResourceUpdateResponseContract()
        {
        }

        public ResourceUpdateResponseContract(int monitoringId)
        {
            MonitoringId = monitoringId;
            // The chained assignment sets both results to Unknown, while ResourceAddResult keeps
            // its default false.
            GPSResultEnum = FMSResultEnum = ResourceUpdateResultEnum.Unknown;
        }
    }
}
