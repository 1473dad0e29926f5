/*
 * Registers a configuration for symbol definitions that adds no settings, so the model keeps the
 * framework's conventions for that entity.
 */
using MiviZo.SymbolBuilder.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SymbolDefinitionConfiguration : IEntityTypeConfiguration<SymbolDefinition>
    {
        public void Configure(EntityTypeBuilder<SymbolDefinition> builder)
        {
        }
    }
}
