using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public partial class SentDocumentArchiveSynchronizationEventConfiguration : IEntityTypeConfiguration<SentDocumentArchiveSynchronizationEvent>
{
    /// <summary>
    /// The configuration is declared partial and this constructor is empty; the mapping is provided
    /// by the class's other partial declaration.
    /// </summary>
    public SentDocumentArchiveSynchronizationEventConfiguration()
    {
    }
}
