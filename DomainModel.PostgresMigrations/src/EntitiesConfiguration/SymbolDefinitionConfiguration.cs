/*
 * Registers symbol definitions with no mapping rules added here.
 */
using MiviZo.SymbolBuilder.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public partial class SymbolDefinitionConfiguration : IEntityTypeConfiguration<SymbolDefinition>
{
    /// <summary>
    /// The body is empty, so conventions alone map this entity.
    /// </summary>
    public void Configure(EntityTypeBuilder<SymbolDefinition> builder)
    {
    }

    public SymbolDefinitionConfiguration()
    {
    }
}
