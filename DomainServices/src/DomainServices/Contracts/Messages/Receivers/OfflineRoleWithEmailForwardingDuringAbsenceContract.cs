/*
 * Names a role together with a short description and an outbox email address.
 */
using System;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class OfflineRoleWithEmailForwardingDuringAbsenceContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public string ShortDescription { get; set; }
        public string OutboxEmail { get; set; }
    }
}
