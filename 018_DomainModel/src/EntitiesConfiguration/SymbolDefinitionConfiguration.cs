using MiviZo.SymbolBuilder.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public partial class SymbolDefinitionConfiguration : IEntityTypeConfiguration<SymbolDefinition>
{
    /// <summary>
    /// The mapping is supplied by the partial class's other declaration.
    /// </summary>
    public SymbolDefinitionConfiguration()
    {
    }
}
