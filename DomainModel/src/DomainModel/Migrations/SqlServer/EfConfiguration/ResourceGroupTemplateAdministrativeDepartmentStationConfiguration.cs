/*
 * Configures the explicit link entity joining resource group templates to administrative
 * department stations, with a composite key and a collection of link rows on each side.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Migrations.SqlServer.EfConfiguration;

public class ResourceGroupTemplateAdministrativeDepartmentStationConfiguration : IEntityTypeConfiguration<ResourceGroupTemplateAdministrativeDepartmentStation>
{
    public void Configure(EntityTypeBuilder<ResourceGroupTemplateAdministrativeDepartmentStation> builder)
    {
        // Each template and station pair can appear only once, so a second link row with the same
        // pair is rejected.
        builder.HasKey(x => new { x.ResourceGroupTemplateId, x.AdministrativeDepartmentStationId });

        // Both relations cascade, so removing a template or a station also removes its link rows.
        builder.HasOne(x => x.ResourceGroupTemplate)
            .WithMany(x => x.AdministrativeDepartmentStations)
            .HasForeignKey(x => x.ResourceGroupTemplateId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne(x => x.AdministrativeDepartmentStation)
            .WithMany(x => x.AdministrativeResourceGroupTemplates)
            .HasForeignKey(x => x.AdministrativeDepartmentStationId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
