/*
 * Sets a starting value for simulation timers and allows one timer per mission and site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class SimulationTimerConfiguration : IEntityTypeConfiguration<SimulationTimer>
{
    public void Configure(EntityTypeBuilder<SimulationTimer> builder)
    {
        // New rows that do not set ElapsedTimeTicks start at 0 ticks in the database.
        builder.Property(x => x.ElapsedTimeTicks).HasDefaultValue(0);

        // A second timer for the same mission and site is rejected.
        builder.HasIndex(x => new { x.MissionId, x.SiteId }).IsUnique();
    }
}
