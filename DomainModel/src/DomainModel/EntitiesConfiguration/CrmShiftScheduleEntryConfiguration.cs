/*
 * Links each schedule entry to a role and to a shift definition, with opposite delete rules.
 */
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class CrmShiftScheduleEntryConfiguration : IEntityTypeConfiguration<CrmShiftScheduleEntry>
{
    public void Configure(EntityTypeBuilder<CrmShiftScheduleEntry> builder)
    {
        // Restrict: a role cannot be deleted while any schedule entry still references it.
        builder.HasOne(x => x.Role)
            .WithMany(x => x.CrmShiftScheduleEntries)
            .HasForeignKey(n => n.RoleId)
            .OnDelete(DeleteBehavior.Restrict);
        // Cascade: deleting a shift definition deletes its entries.
        builder.HasOne(x => x.CrmShiftDefinition)
            .WithMany(x => x.CrmShiftScheduleEntries)
            .HasForeignKey(x => x.CrmShiftDefinitionId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
