/*
 * Links an external order to a supplier and to a landmark object, each one-way, and links each
 * order to its items.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class ExternalOrderConfiguration : IEntityTypeConfiguration<ExternalOrder>
    {
        public void Configure(EntityTypeBuilder<ExternalOrder> builder)
        {
            // WithMany() without a navigation means suppliers do not list their orders. Restrict
            // blocks deleting a supplier still used by an order, and the landmark object link
            // below works the same way.
            builder.HasOne(e => e.Supplier)
                .WithMany()
                .HasForeignKey(e => e.SupplierId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(e => e.LandmarkObject)
                .WithMany()
                .HasForeignKey(e => e.LandmarkObjectId)
                .OnDelete(DeleteBehavior.Restrict);

            // Items depend on their order: deleting an order deletes its items.
            builder.HasMany(e => e.Items)
                .WithOne(i => i.ExternalOrder)
                .HasForeignKey(i => i.ExternalOrderId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
