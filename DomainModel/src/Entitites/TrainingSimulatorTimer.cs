/*
 * Stores a training simulator timer's start and end dates, its accumulated ticks and its state,
 * optionally tied to a mission.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Enums;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table(nameof(TrainingSimulatorTimer))]
public class TrainingSimulatorTimer : SitedEntity
{
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// Nullable, unlike SimulationTimer.ElapsedTimeTicks, so "no elapsed time recorded" can be told
    /// apart from zero.
    /// </summary>
    public long? ElapsedTimeTicks { get; set; }
    public TrainingSimulatorTimerStateEnum State { get; set; }
    /// <summary>
    /// MissionId and Mission are both left out of Newtonsoft JSON, so serialized timers carry no
    /// mission link.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(Mission))]
    public Guid? MissionId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public Mission Mission { get; set; }
}
