/*
 * Result of a request to run directory synchronization. It adds two flags, one for a domain name
 * not yet saved and one for an agent job already running. The base result always gets an empty
 * message.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.ActiveDirectorySettings
{
    public class RunActiveDirectorySynchronizationContract : OperationResultContract
    {
        public bool IsDomainNameNotSaved { get; set; }
        public bool IsAgentJobAlreadyWorking { get; set; }

        public RunActiveDirectorySynchronizationContract(bool success) : base(success, string.Empty)
        {
        }
    }
}
