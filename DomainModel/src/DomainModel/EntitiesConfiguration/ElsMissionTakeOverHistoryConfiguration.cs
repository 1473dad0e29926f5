/*
 * Links take-over history rows to their mission with Restrict, so a mission that still has
 * take-over history cannot be deleted. The foreign key name comes from convention.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class ElsMissionTakeOverHistoryConfiguration : IEntityTypeConfiguration<ElsMissionTakeOverHistory>
    {
        public void Configure(EntityTypeBuilder<ElsMissionTakeOverHistory> builder)
        {
            builder.HasOne(x => x.Mission)
                .WithMany(x => x.ElsMissionTakeOverHistories)
                .OnDelete(DeleteBehavior.Restrict);
          
        }
    }
}
