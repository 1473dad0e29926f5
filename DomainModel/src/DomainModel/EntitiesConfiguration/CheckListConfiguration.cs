/*
 * Configures checklists with a name that is unique per site and two many-to-many links, one to
 * roles and one to department stations. Each link goes through a join table typed as a dictionary,
 * so no join entity class exists.
 */
using System.Collections.Generic;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class CheckListConfiguration : IEntityTypeConfiguration<CheckList>
    {
        public void Configure(EntityTypeBuilder<CheckList> builder)
        {
            // The same Name may repeat across sites but not within one site.
            builder.HasIndex(d => new { d.Name, d.SiteId }).IsUnique();

            // ChecklistRole has the composite key (ChecklistId, RoleId), so a role is linked to a
            // checklist at most once. Deleting a checklist or a role removes its join rows.
            builder
                .HasMany(c => c.Roles).WithMany()
                .UsingEntity<Dictionary<string, object>>(
                    "ChecklistRole",
                    j => j.HasOne<Role>().WithMany().HasForeignKey("RoleId").OnDelete(DeleteBehavior.Cascade),
                    j => j.HasOne<CheckList>().WithMany().HasForeignKey("ChecklistId").OnDelete(DeleteBehavior.Cascade),
                    j => j.HasKey("ChecklistId", "RoleId"));
            // Repeats the role pattern for department stations in ChecklistDepartmentStation.
            builder
                .HasMany(c => c.DepartmentStations).WithMany()
                .UsingEntity<Dictionary<string, object>>(
                    "ChecklistDepartmentStation",
                    j => j.HasOne<DepartmentStation>().WithMany().HasForeignKey("DepartmentStationId").OnDelete(DeleteBehavior.Cascade),
                    j => j.HasOne<CheckList>().WithMany().HasForeignKey("ChecklistId").OnDelete(DeleteBehavior.Cascade),
                    j => j.HasKey("ChecklistId", "DepartmentStationId"));
        }
    }
}
