/*
 * Ties ElsMissionTakeOverHistory rows to their Mission with Restrict, so a mission that still has
 * take-over history rows cannot be deleted until those rows are removed.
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
            builder.HasOne(x => x.Mission).WithMany(x => x.ElsMissionTakeOverHistories).OnDelete(DeleteBehavior.Restrict);
        }
    }
}
