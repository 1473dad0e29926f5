/*
 * Ties each shift definition to its schedule through CrmShiftScheduleId. Deleting a schedule
 * deletes its definitions, and that cascade then reaches their schedule entries.
 */
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class CrmShiftDefinitionConfiguration : IEntityTypeConfiguration<CrmShiftDefinition>
{
    public void Configure(EntityTypeBuilder<CrmShiftDefinition> builder)
    {
        builder
            .HasOne(x => x.CrmShiftSchedule)
            .WithMany(x => x.CrmShiftDefinitions)
            .HasForeignKey(x => x.CrmShiftScheduleId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
