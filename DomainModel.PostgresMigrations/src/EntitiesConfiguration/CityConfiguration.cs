/*
 * Ties a City to its County and its District through the CountyId and DistrictId foreign keys, and
 * fills each parent's Cities collection.
 */
using DomainModel.Entitites;
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class CityConfiguration : IEntityTypeConfiguration<City>
    {
        public void Configure(EntityTypeBuilder<City> builder)
        {
            builder.HasOne(q => q.County).WithMany(q => q.Cities).HasForeignKey(q => q.CountyId);
            builder.HasOne(q => q.District).WithMany(q => q.Cities).HasForeignKey(q => q.DistrictId);

        }
    }
}
