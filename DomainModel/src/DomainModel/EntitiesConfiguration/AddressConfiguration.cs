/*
 * Maps Address to its City, County and District through three foreign keys, each parent exposing
 * an Addresses collection; EF Core applies this when it builds the model.
 */
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class AddressConfiguration : IEntityTypeConfiguration<Address>
    {
        public void Configure(EntityTypeBuilder<Address> builder)
        {
            // Each link is optional or required according to whether its key property is nullable.
            builder.HasOne(q => q.City)
                   .WithMany(q => q.Addresses)
                   .HasForeignKey(q => q.CityId);
            builder.HasOne(q => q.County)
                   .WithMany(q => q.Addresses)
                   .HasForeignKey(q => q.CountyId);

            builder.HasOne(q => q.District)
                   .WithMany(q => q.Addresses)
                   .HasForeignKey(q => q.DistrictId);
            }
    }
}
