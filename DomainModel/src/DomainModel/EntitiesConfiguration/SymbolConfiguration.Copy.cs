/*
 * Adds the database indexes for symbols: one unique pair of predefined symbol and site, plus
 * lookup indexes on mission flag, category and resource-base flag.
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
            // A site can hold a given predefined symbol at most once, so inserting a second row
            // with the same pair fails.
            builder.HasIndex(p => new { p.PredefinedSymbol, p.SiteId })
               .IsUnique();


            builder.HasIndex(n => new { n.IsMissionSymbol, n.PredefinedSymbol });
            builder.HasIndex(n => new { n.SymbolCategoryEnum });
            builder.HasIndex(n => new { n.IsResourceBaseSymbol });
        }
    }
}
