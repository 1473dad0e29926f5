/*
 * Links each Address to a City, a County and a District through CityId, CountyId and DistrictId.
 * Each parent exposes its addresses through an Addresses collection. Delete behavior is not set
 * here, so EF Core conventions choose it from each foreign key's nullability.
 */
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class AddressConfiguration : IEntityTypeConfiguration<Address>
    {
        public void Configure(EntityTypeBuilder<Address> builder)
        {
            builder
                .HasOne(q => q.City)
                .WithMany(q => q.Addresses)
                .HasForeignKey(q => q.CityId);
            builder
                .HasOne(q => q.County)
                .WithMany(q => q.Addresses)
                .HasForeignKey(q => q.CountyId);
            builder
                .HasOne(q => q.District)
                .WithMany(q => q.Addresses)
                .HasForeignKey(q => q.DistrictId);
        }
    }
}
