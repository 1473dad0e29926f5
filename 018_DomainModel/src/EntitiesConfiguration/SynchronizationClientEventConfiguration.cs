using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public partial class SynchronizationClientEventConfiguration : IEntityTypeConfiguration<SynchronizationClientEvent>
{
    /// <summary>
    /// The mapping is supplied by the partial class's other declaration.
    /// </summary>
    public SynchronizationClientEventConfiguration()
    {
    }
}
