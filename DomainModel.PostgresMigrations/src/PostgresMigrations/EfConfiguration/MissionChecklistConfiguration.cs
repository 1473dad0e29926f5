using System.Collections.Generic;
using System.Linq;

using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.PostgresMigrations.EfConfiguration;

/// <summary>
/// Maps checklist state to its items, and maps a many-to-many relation to roles through an explicit
/// join table.
/// </summary>
public class MissionChecklistConfiguration : IEntityTypeConfiguration<MissionCheckListState>
{
    public void Configure(EntityTypeBuilder<MissionCheckListState> builder)
    {


        // Configure the one-to-many relationship between MissionCheckListState and MissionChecklistItem
        builder.HasMany(c => c.Items)
            .WithOne(i => i.Checklist)
            .HasForeignKey(i => i.CheckListId)
            .OnDelete(DeleteBehavior.Cascade); // If checklist state is deleted, delete its items

        // The join table has no entity class of its own, so its two foreign key columns exist only
        // as shadow properties named here.
        builder.HasMany(c => c.Roles)
            .WithMany() // Assuming Role doesn't have a back navigation to MissionCheckListState
            .UsingEntity<Dictionary<string, object>>(
                "MissionChecklistStateRole",
                j => j.HasOne<Role>()
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Cascade), // If role is deleted, remove it from checklist states
                j => j.HasOne<MissionCheckListState>()
                    .WithMany()
                    .HasForeignKey("MissionChecklistStateId")
                    .OnDelete(DeleteBehavior.Cascade), // If checklist state is deleted, remove roles association
                j => j.HasKey("MissionChecklistStateId", "RoleId")); // Composite key for the join table
    }
}
