/*
 * Maps a mission checklist state's relations for EF Core. Deleting a checklist deletes its items,
 * and its roles are linked through a join table with a composite key.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Migrations.SqlServer.EfConfiguration;

public class MissionChecklistConfiguration : IEntityTypeConfiguration<MissionCheckListState>
{
    public void Configure(EntityTypeBuilder<MissionCheckListState> builder)
    {
        builder.HasMany(c => c.Items)
            .WithOne(c => c.Checklist)
            .HasForeignKey(c => c.CheckListId)
            .OnDelete(DeleteBehavior.Cascade);

        // The join table has no entity class. Its two key columns are also the foreign keys, and
        // deleting either the role or the checklist state removes the link rows.
        builder.HasMany(c => c.Roles)
            .WithMany()
            .UsingEntity<Dictionary<string, object>>("MissionChecklistStateRole",
                j => j.HasOne<Role>().WithMany().HasForeignKey("RoleId").OnDelete(DeleteBehavior.Cascade),
                j => j.HasOne<MissionCheckListState>().WithMany().HasForeignKey("MissionChecklistStateId")
                    .OnDelete(DeleteBehavior.Cascade),
                j => { j.HasKey("MissionChecklistStateId", "RoleId"); });
    }
}
