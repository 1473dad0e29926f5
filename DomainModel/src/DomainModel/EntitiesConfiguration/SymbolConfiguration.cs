/*
 * Declares the indexes on Symbol for Entity Framework Core, one of them unique.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SymbolConfiguration : IEntityTypeConfiguration<Symbol>
    {
        public void Configure(EntityTypeBuilder<Symbol> builder)
        {
            // A site can hold each PredefinedSymbol value only once, and the database rejects a
            // duplicate pair.
            builder.HasIndex(p => new { p.PredefinedSymbol, p.SiteId })
                   .IsUnique();

            builder.HasIndex(n => new { n.IsMissionSymbol, n.PredefinedSymbol });

            builder.HasIndex(n => new { n.SymbolCategoryEnum });

            builder.HasIndex(n => new { n.IsResourceBaseSymbol });
        }
    }
}
