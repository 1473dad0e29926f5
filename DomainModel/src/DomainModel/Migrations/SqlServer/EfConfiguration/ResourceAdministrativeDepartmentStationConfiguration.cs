/*
 * Configures the explicit link entity between resources and administrative department stations, so
 * that each side exposes a collection of link rows rather than of the other side.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Migrations.SqlServer.EfConfiguration;

public class ResourceAdministrativeDepartmentStationConfiguration : IEntityTypeConfiguration<ResourceAdministrativeDepartmentStation>
{
    public void Configure(EntityTypeBuilder<ResourceAdministrativeDepartmentStation> builder)
    {
        // The composite key allows each resource and station pair only once. Both foreign keys
        // below cascade, so deleting either side removes its link rows.
        builder.HasKey(x => new { x.ResourceId, x.AdministrativeDepartmentStationId });

        builder.HasOne(x => x.Resource)
            .WithMany(x => x.AdministrativeDepartmentStations)
            .HasForeignKey(x => x.ResourceId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne(x => x.AdministrativeDepartmentStation)
            .WithMany(x => x.AdministrativeResources)
            .HasForeignKey(x => x.AdministrativeDepartmentStationId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
