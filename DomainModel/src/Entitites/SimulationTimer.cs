/*
 * Persists one mission's simulation clock as a soft-deletable record holding a start timestamp, an
 * accumulated tick count and a running flag, with the Mission navigation kept out of Newtonsoft
 * JSON.
 */
using DomainModel.Entitites;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table(nameof(SimulationTimer))]
public class SimulationTimer : SitedEntity, IDeletableEntity
{
    public Guid MissionId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public Mission Mission { get; set; }
    public DateTime? TimerStartDate { get; set; }
    /// <summary>
    /// Ticks are .NET ticks of 100 ns each, so 600,000,000 stands for one minute.
    /// </summary>
    public long ElapsedTimeTicks { get; set; }
    public bool IsStarted { get; set; }

    public DateTime? DeleteDate { get; set; }
}
