/*
 * Carries an FMS value for an optional monitoring id, with an optional modification time.
 */
using System;

namespace MiviZo.AgentsApi.Contracts.Resources
{
    public class BaseUpdateResourceFMSContract
    {
        public int? MonitoringId { get; set; }
        public int FMS { get; set; }
        public DateTime? DateModified { get; set; }
    }
}
