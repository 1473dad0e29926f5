/*
 * Stores a synchronization master's state together with the last broker date recorded for it.
 */
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

public class SynchronizationMaster : SitedEntity
{
    public SynchronizationMasterStateEnum State { get; set; }
    // Storing the BrokerDateTime of the master
    public DateTime? LastQueueBrokerDate { get; set; }
}
