/*
 * Links each District to its County by CountyId and fills the county's Districts collection.
 */
using DomainModel.Entitites;
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class DistrictConfiguration : IEntityTypeConfiguration<District>
    {
        public void Configure(EntityTypeBuilder<District> builder)
        {
            builder.HasOne(q => q.County).WithMany(q => q.Districts).HasForeignKey(q => q.CountyId);

        }
    }
}
