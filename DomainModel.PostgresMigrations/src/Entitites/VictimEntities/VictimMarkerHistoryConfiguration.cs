/*
 * Indexes VictimMarkerHistory by VictimId without making it unique, so one victim may have many
 * history rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Entitites.VictimEntities
{
    public class VictimMarkerHistoryConfiguration : IEntityTypeConfiguration<VictimMarkerHistory>
    {
        public void Configure(EntityTypeBuilder<VictimMarkerHistory> builder)
        {
            builder.HasIndex(n => n.VictimId);
        }
    }
}
