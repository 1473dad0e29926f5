/*
 * Adds a unique index over (Name, SiteId) to SynchronizationMasterClient, so a site holds one
 * master client per name; a duplicate pair fails on save.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SynchronizationMasterClientConfiguration : IEntityTypeConfiguration<SynchronizationMasterClient>
    {
        public void Configure(EntityTypeBuilder<SynchronizationMasterClient> builder)
        {
            builder.HasIndex(e => new { e.Name, e.SiteId }).IsUnique();
        }
    }
}
