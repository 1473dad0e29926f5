/*
 * Declares that each mission and site can have only one simulation weather row.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class SimulationWeatherConfiguration : IEntityTypeConfiguration<SimulationWeather>
{
    public void Configure(EntityTypeBuilder<SimulationWeather> builder)
    {
        // A second row with the same MissionId and SiteId is rejected by the database.
        builder.HasIndex(x => new { x.MissionId, x.SiteId }).IsUnique();
    }
}
