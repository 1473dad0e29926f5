/*
 * Links an Address to its City, County and District; each HasOne/WithMany pair makes the matching
 * Id property the foreign key and fills the parent's Addresses collection.
 */
using DomainModel.Entitites;
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class AddressConfiguration : IEntityTypeConfiguration<Address>
    {
        public void Configure(EntityTypeBuilder<Address> builder)
        {
            builder.HasOne(q => q.City).WithMany(q => q.Addresses).HasForeignKey(q => q.CityId);
            builder.HasOne(q => q.County).WithMany(q => q.Addresses).HasForeignKey(q => q.CountyId);
            builder.HasOne(q => q.District).WithMany(q => q.Addresses).HasForeignKey(q => q.DistrictId);
        }
    }
}
