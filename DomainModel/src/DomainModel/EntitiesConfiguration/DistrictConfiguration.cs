/*
 * Links each District to its County through CountyId and fills the county's Districts collection.
 * Delete behavior follows EF Core conventions.
 */
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class DistrictConfiguration : IEntityTypeConfiguration<District>
    {
        public void Configure(EntityTypeBuilder<District> builder)
        {

            builder
                .HasOne(q => q.County)
                .WithMany(q => q.Districts)
                .HasForeignKey(q => q.CountyId);
        }
    }
}
