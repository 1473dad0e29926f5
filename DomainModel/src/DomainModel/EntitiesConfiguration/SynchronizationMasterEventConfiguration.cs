/*
 * Registers a configuration for synchronization master events that adds no settings, so the entity
 * is mapped by convention alone.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SynchronizationMasterEventConfiguration : IEntityTypeConfiguration<SynchronizationMasterEvent>
    {
        public void Configure(EntityTypeBuilder<SynchronizationMasterEvent> builder)
        {
        }
    }
}
