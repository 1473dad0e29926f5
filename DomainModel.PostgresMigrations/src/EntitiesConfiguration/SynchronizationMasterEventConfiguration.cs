/*
 * Configure makes no changes, so registering it adds nothing to SynchronizationMasterEvent beyond
 * conventions and configuration made elsewhere.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public partial class SynchronizationMasterEventConfiguration : IEntityTypeConfiguration<SynchronizationMasterEvent>
    {
        public void Configure(EntityTypeBuilder<SynchronizationMasterEvent> builder)
        {
        }
    }
}
