/*
 * Records a synchronization node's name, its current load, its last RabbitMQ and database
 * connection times, and whether it is the primary node.
 */
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;
public class SynchronizationNodeLoad : SitedEntity
{
    public string Name { get; set; }
    public int CurrentLoad { get; set; }
    public DateTime? LastRabbitMqConnection { get; set; }
    public DateTime? LastDatabaseConnection{ get; set; }
    public bool IsPrimaryNode { get; set; }
}
