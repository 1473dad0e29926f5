using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionResourceSSRDataConfiguration : IEntityTypeConfiguration<MissionResourceSSRData>
    {
        public void Configure(EntityTypeBuilder<MissionResourceSSRData> builder)
        {
            // Results use Id as their foreign key, so each result's key is the id of its owning
            // SSR data row.
            builder.HasMany(x => x.Results).WithOne().HasForeignKey(x => x.Id).OnDelete(DeleteBehavior.Restrict);
            builder.HasOne(x => x.MissionResource).WithOne(x => x.MissionResourceSSRData).OnDelete(DeleteBehavior.Restrict);
            // This keeps each mission resource to at most one SSR data row.
            builder.HasIndex(x => new { x.MissionResourceId }).IsUnique();
        }
    }
}
