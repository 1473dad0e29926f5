/*
 * Indexes Victim by MissionId, by (DeleteDate, MissionId), and uniquely by (MissionId, ExternalId)
 * among live rows with a non-empty ExternalId.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class VictimConfiguration : IEntityTypeConfiguration<Victim>
    {
        public void Configure(EntityTypeBuilder<Victim> builder)
        {
            // Empty or NULL external ids and soft-deleted rows may repeat within a mission,
            // because NULL <> '' is not true.
            builder.HasIndex(x => new { x.MissionId, x.ExternalId }).IsUnique().HasFilter("\"ExternalId\" <> '' AND \"DeleteDate\" IS NULL");
            builder.HasIndex(n => n.MissionId);
            builder.HasIndex(n => new
            {
                n.DeleteDate,
                n.MissionId
            });
        }
    }
}
