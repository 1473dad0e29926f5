/*
 * Adds a non-unique index on MissionId and MissionField, which serves lookups of a mission's
 * history, with or without a field.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Entitites.MissionEntities;

public class MissionHistoryConfiguration : IEntityTypeConfiguration<MissionHistory>
{
    public void Configure(EntityTypeBuilder<MissionHistory> builder)
    {
        builder.HasIndex(n => new { n.MissionId, n.MissionField });
    }
}
