/*
 * Configures CheckList so its name is unique within a site, and links it to roles and to
 * department stations through two join tables that hold only the paired ids. Neither join table
 * has an entity class; EF Core models each one as a dictionary-typed shared entity under the name
 * given.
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
            builder.HasIndex(d => new
           {
               d.Name,
               d.SiteId
           }).IsUnique(true);

            // Calling WithMany() without a lambda means Role has no navigation back to checklists.
            // Cascade on both sides means that deleting a checklist or a role removes only the
            // join rows, never the entity on the other side.
            builder.HasMany(c => c.Roles).WithMany().UsingEntity<Dictionary<string, object>>(
              "ChecklistRole",
              j => j
                  .HasOne<Role>()
                  .WithMany()
                  .HasForeignKey("RoleId")
                  .OnDelete(DeleteBehavior.Cascade),
              j => j
                  .HasOne<CheckList>()
                  .WithMany()
                  .HasForeignKey("ChecklistId")
                  .OnDelete(DeleteBehavior.Cascade),
              j =>
              {
                  // The composite key stops one role from being linked twice to the same
                  // checklist.
                  j.HasKey("ChecklistId", "RoleId");
              });

            builder.HasMany(c => c.DepartmentStations).WithMany().UsingEntity<Dictionary<string, object>>(
               "ChecklistDepartmentStation",
               j => j
                   .HasOne<DepartmentStation>()
                   .WithMany()
                   .HasForeignKey("DepartmentStationId")
                   .OnDelete(DeleteBehavior.Cascade),
               j => j
                   .HasOne<CheckList>()
                   .WithMany()
                   .HasForeignKey("ChecklistId")
                   .OnDelete(DeleteBehavior.Cascade),
               j =>
               {
                   // The same rule applies here: a department station can be linked to a given
                   // checklist only once.
                   j.HasKey("ChecklistId", "DepartmentStationId");
               });
        }
    }
}
