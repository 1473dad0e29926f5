/*
 * Base record for a synchronization event: contract name, key, optional mission, session, client
 * name, type, category, publish date and headers, plus a database-generated sequence and a
 * processing state. The client and master event subtypes copy from it.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

public class SynchronizationEvent : SitedEntity
{
    // The event contract (className)
    public string Contract { get; set; }

    // The synchronization event key (Id)
    public Guid? Key { get; set; }

    public Guid? MissionId { get; set; }

    public string CurrentSession { get; set; }
    public string CustomClientName { get; set; }
    public SynchronizationEventType EventType { get; set; }
    public SynchronizationEventCategory EventCategory { get; set; }
    public DateTime PublishDate { get; set; }

    public List<string> Headers { get; set; }
    public virtual Mission Mission { get; set; }
    /// <summary>
    /// A bigint identity column, so its value is generated by the database on insert rather than
    /// set in code.
    /// </summary>
    [Column(TypeName = "bigint")]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public long Sequence { get; set; }

    /// <summary>
    /// New events start as Pending through the initializer.
    /// </summary>
    public EventProcessingStateEnum EventProcessingState { get; set; } = EventProcessingStateEnum.Pending;
}
