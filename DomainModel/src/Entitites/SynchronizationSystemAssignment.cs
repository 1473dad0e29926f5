/*
 * Assigns a client name to a node, with a Consume flag for that pairing.
 */
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;
public class SynchronizationSystemAssignment : SitedEntity
{
    public string Node { get; set; }
    public string  ClientName { get; set; }
    public bool Consume { get; set; }
}
