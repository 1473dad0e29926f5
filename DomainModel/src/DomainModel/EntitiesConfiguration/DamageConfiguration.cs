/*
 * Makes ExternalId unique within an area. Rows with an empty ExternalId fall outside the filtered
 * index and may repeat.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class DamageConfiguration : IEntityTypeConfiguration<Damage>
    {
        public void Configure(EntityTypeBuilder<Damage> builder)
        {
            builder
            .HasIndex(x => new { x.AreaId, x.ExternalId })
            .IsUnique().HasFilter("ExternalId != ''");
        }
    }
}
