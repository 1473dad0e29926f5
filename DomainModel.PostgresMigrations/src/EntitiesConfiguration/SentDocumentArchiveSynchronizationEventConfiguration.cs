/*
 * Registers the sent-document archive synchronization event type with no extra mapping rules.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public partial class SentDocumentArchiveSynchronizationEventConfiguration : IEntityTypeConfiguration<SentDocumentArchiveSynchronizationEvent>
{
    /// <summary>
    /// The body is empty, so EF Core conventions decide the mapping.
    /// </summary>
    public void Configure(EntityTypeBuilder<SentDocumentArchiveSynchronizationEvent> builder)
    {
    }

    /// <summary>
    /// This parameterless constructor does nothing.
    /// </summary>
    public SentDocumentArchiveSynchronizationEventConfiguration()
    {
    }
}
