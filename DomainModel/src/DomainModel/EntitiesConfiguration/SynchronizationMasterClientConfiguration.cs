/*
 * Makes each synchronization master client name unique within a site through one unique index.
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
            // Two clients named alike may exist only on different sites.
            builder.HasIndex(e => new { e.Name, e.SiteId }).IsUnique(true);
        }
    }
}
