/*
 * ElapsedTimeTicks defaults to 0 in the database, and only one timer may exist for each mission
 * and site pair.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SimulationTimerConfiguration : IEntityTypeConfiguration<SimulationTimer>
    {
        public void Configure(EntityTypeBuilder<SimulationTimer> builder)
        {
            builder.Property(x => x.ElapsedTimeTicks)
                .HasDefaultValue(0);

            builder.HasIndex(x => new { x.MissionId, x.SiteId })
                .IsUnique();
        }
    }
}
