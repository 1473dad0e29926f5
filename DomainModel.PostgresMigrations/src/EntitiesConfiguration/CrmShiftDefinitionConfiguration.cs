/*
 * Links each CrmShiftDefinition to its CrmShiftSchedule by CrmShiftScheduleId. Because the delete
 * cascades, removing a schedule also removes all of its definitions in the database.
 */
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace DomainModel.EntitiesConfiguration
{
    public class CrmShiftDefinitionConfiguration : IEntityTypeConfiguration<CrmShiftDefinition>
    {
        public void Configure(EntityTypeBuilder<CrmShiftDefinition> builder)
        {
            builder.HasOne(x => x.CrmShiftSchedule)
                .WithMany(x => x.CrmShiftDefinitions)
                .HasForeignKey(x => x.CrmShiftScheduleId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
