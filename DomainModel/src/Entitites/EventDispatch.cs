/*
 * Records the dispatch of one event to a named exchange, along with its state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites;

public class EventDispatch : SitedEntity
{
    /// <summary>
    /// The database fills Sequence as a bigint identity on insert, so it gives dispatch rows an
    /// insertion order and is read back after saving.
    /// </summary>
    [Column(TypeName = "bigint")]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public long Sequence { get; set; }
    public Guid EventId { get; set; }
    [MaxLength(256)]
    public string Exchange { get; set; }
    public EventDispatchStateEnum State { get; set; }
}
