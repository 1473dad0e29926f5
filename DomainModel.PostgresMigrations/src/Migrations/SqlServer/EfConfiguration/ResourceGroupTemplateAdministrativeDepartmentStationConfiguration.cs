/*
 * Maps the join entity between resource group templates and administrative department stations.
 * Its composite key of both ids allows each pairing only once. Both foreign keys cascade, so
 * deleting either a template or a station removes its link rows while the entity on the other side
 * stays.
 */
using System.Linq.Expressions;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Migrations.SqlServer.EfConfiguration
{
    public class
        ResourceGroupTemplateAdministrativeDepartmentStationConfiguration : IEntityTypeConfiguration<
            ResourceGroupTemplateAdministrativeDepartmentStation>
    {
        public void Configure(EntityTypeBuilder<ResourceGroupTemplateAdministrativeDepartmentStation> builder)
        {
            builder.HasKey(x => new
            {
                x.ResourceGroupTemplateId,
                x.AdministrativeDepartmentStationId
            });

            // The two inverse collections have different names, AdministrativeDepartmentStations
            // on the template and AdministrativeResourceGroupTemplates on the station, so the link
            // can be followed from either end.
            builder.HasOne(x => x.ResourceGroupTemplate)
                .WithMany(x => x.AdministrativeDepartmentStations)
                .HasForeignKey(x => x.ResourceGroupTemplateId).OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(x => x.AdministrativeDepartmentStation)
                .WithMany(x => x.AdministrativeResourceGroupTemplates)
                .HasForeignKey(x => x.AdministrativeDepartmentStationId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
