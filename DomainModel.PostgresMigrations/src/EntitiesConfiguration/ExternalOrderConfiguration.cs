/*
 * Maps the relationships of ExternalOrder: it points to a supplier and a landmark object without
 * blocking either side from navigation, and it owns a list of items.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class ExternalOrderConfiguration : IEntityTypeConfiguration<ExternalOrder>
    {
        public void Configure(EntityTypeBuilder<ExternalOrder> builder)
        {
            // Restrict makes the database reject deleting a supplier while any external order
            // still references it. The landmark object link below works the same way.
            builder
                .HasOne(e => e.Supplier)
                .WithMany()
                .HasForeignKey(e => e.SupplierId)
                .OnDelete(DeleteBehavior.Restrict);

            builder
                .HasOne(e => e.LandmarkObject)
                .WithMany()
                .HasForeignKey(e => e.LandmarkObjectId)
                .OnDelete(DeleteBehavior.Restrict);

            // Cascade deletes an order's item rows along with the order.
            builder
                .HasMany(e => e.Items)
                .WithOne(i => i.ExternalOrder)
                .HasForeignKey(i => i.ExternalOrderId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
