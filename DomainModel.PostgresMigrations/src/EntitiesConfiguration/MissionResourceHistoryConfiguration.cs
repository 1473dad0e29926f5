/*
 * Stores MissionResourceField in the history table as text, converting the value to and from
 * string.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionResourceHistoryConfiguration : IEntityTypeConfiguration<MissionResourceHistory>
    {
        public void Configure(EntityTypeBuilder<MissionResourceHistory> builder)
        {
            builder.Property(e => e.MissionResourceField).HasConversion<string>();
        }
    }
}
