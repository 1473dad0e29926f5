/*
 * Indexes VictimId without uniqueness, so a victim may have many marker history rows, all found
 * through the index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Entitites.VictimEntities;

public class VictimMarkerHistoryConfiguration : IEntityTypeConfiguration<VictimMarkerHistory>
{
    public void Configure(EntityTypeBuilder<VictimMarkerHistory> builder)
    {
        builder.HasIndex(n => n.VictimId);
    }
}
