/*
 * Makes ExternalId unique within an area for Damage rows. The filter exempts rows whose ExternalId
 * is empty or null, so any number of those may share an area.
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
            builder.HasIndex(x =>
                new
                {
                    x.AreaId,
                    x.ExternalId
                }).IsUnique().HasFilter("\"ExternalId\" <> ''");
        }
    }
}
