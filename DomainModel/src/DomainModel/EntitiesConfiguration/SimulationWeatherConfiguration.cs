/*
 * Only one SimulationWeather row may exist for each mission and site pair.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class SimulationWeatherConfiguration : IEntityTypeConfiguration<SimulationWeather>
{
    public void Configure(EntityTypeBuilder<SimulationWeather> builder)
    {
        builder.HasIndex(x => new { x.MissionId, x.SiteId })
            .IsUnique();
    }
}
