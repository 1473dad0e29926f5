/*
 * Adds a non-unique index on MissionId followed by MissionField for MissionHistory, which serves
 * lookups by mission alone or by mission and field together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Entitites.MissionEntities
{
    public class MissionHistoryConfiguration : IEntityTypeConfiguration<MissionHistory>
    {
        public void Configure(EntityTypeBuilder<MissionHistory> builder)
        {
            builder.HasIndex(n => new
            {
                n.MissionId,
                n.MissionField
            });
        }
    }
}
