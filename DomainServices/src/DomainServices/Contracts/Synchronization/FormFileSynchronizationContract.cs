/*
 * Subclasses FormFileContract without adding members, which gives it a distinct type.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Synchronization
{
    public class FormFileSynchronizationContract : FormFileContract
    {
    }
}
