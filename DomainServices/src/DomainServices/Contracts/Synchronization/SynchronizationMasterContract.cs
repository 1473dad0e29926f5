/*
 * Holds a list of client names, stored by reference as passed to the constructor and not
 * reassignable afterwards.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationMasterContract
    {
        public List<string> ClientsNames { get; }

        public SynchronizationMasterContract(List<string> clientsNames)
        {
            ClientsNames = clientsNames;
        }
    }
}
