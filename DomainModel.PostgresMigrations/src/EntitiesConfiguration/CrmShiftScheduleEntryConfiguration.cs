/*
 * Links each CrmShiftScheduleEntry to a Role and to a CrmShiftDefinition, with opposite delete
 * rules. A role that still has entries cannot be deleted, but deleting a definition removes its
 * entries. Since definitions cascade from their schedule, deleting a schedule clears its
 * definitions and then their entries.
 */
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace DomainModel.EntitiesConfiguration
{
    public class CrmShiftScheduleEntryConfiguration : IEntityTypeConfiguration<CrmShiftScheduleEntry>
    {
        public void Configure(EntityTypeBuilder<CrmShiftScheduleEntry> builder)
        {
            builder.HasOne(x => x.Role)
                .WithMany(x => x.CrmShiftScheduleEntries)
                .HasForeignKey(n => n.RoleId).OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(x => x.CrmShiftDefinition)
                .WithMany(x => x.CrmShiftScheduleEntries)
                .HasForeignKey(x => x.CrmShiftDefinitionId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
