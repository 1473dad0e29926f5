/*
 * Lets each FmsStatus value have at most one color row.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class ResourcesFmsColorsConfiguration : IEntityTypeConfiguration<ResourcesFmsColors>
    {
        public void Configure(EntityTypeBuilder<ResourcesFmsColors> builder)
        {
            builder.HasIndex(x => x.FmsStatus).IsUnique();
        }
    }
}
