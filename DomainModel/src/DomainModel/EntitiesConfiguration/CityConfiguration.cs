/*
 * Links each City to its County and its District by foreign key, and each parent lists its cities
 * in Cities. Delete behavior follows EF Core conventions.
 */
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class CityConfiguration : IEntityTypeConfiguration<City>
    {
        public void Configure(EntityTypeBuilder<City> builder)
        {
            builder
                .HasOne(q => q.County)
                .WithMany(q => q.Cities)
                .HasForeignKey(q => q.CountyId);
            builder
                .HasOne(q => q.District)
                .WithMany(q => q.Cities)
                .HasForeignKey(q => q.DistrictId);
        }
    }
}
