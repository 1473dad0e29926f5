/*
 * Holds a master flag, a name and a list of handled client names, all of them settable.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization
{
    public class SystemHeartbeatContract
    {
        public bool IsMaster { get; set; }
        public string Name { get; set; }
        public List<string> HandledClients { get; set; }
    }
}
