/*
 * The Configure method adds no settings, so EF conventions alone decide how this entity is mapped.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    /// <summary>
    /// Configuration for the <see cref="SentDocumentArchiveSynchronizationEvent"/> entity type.
    /// </summary>
    public partial class SentDocumentArchiveSynchronizationEventConfiguration : IEntityTypeConfiguration<SentDocumentArchiveSynchronizationEvent>
    {
        public void Configure(EntityTypeBuilder<SentDocumentArchiveSynchronizationEvent> builder)
        {
        }
    }
}
