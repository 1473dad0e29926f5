/*
 * Registers synchronization client events with no mapping rules added here.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public partial class SynchronizationClientEventConfiguration : IEntityTypeConfiguration<SynchronizationClientEvent>
{
    /// <summary>
    /// The body is empty, so EF Core conventions decide the mapping.
    /// </summary>
    public void Configure(EntityTypeBuilder<SynchronizationClientEvent> builder)
    {
    }

    public SynchronizationClientEventConfiguration()
    {
    }
}
