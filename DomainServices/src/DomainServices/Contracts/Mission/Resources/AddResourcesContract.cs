using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    /// <summary>
    /// A batch of resources to add to a single mission.
    /// </summary>
    public class AddResourcesContract
    {
        public bool IsFromAPI { get; set; }
        public System.Guid MissionId { get; set; }
        public List<AddResourceInputContract> Resources { get; set; }
        public bool SkipUsageCheck { get; set; }

        /// <summary>
        /// Jestliže alespoň jeden zdroj má nastaven alespoň jeden promítnutý extended view parametr, ten se použije pro podmíněné promítání pro všechny 
        /// </summary>
        public bool HasExtendedViewPropertiesSet => Resources.Any(x => x.HasExtendedViewPropertiesSet);
    }
}
