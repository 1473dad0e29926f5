/*
 * Gives Filter its primary key on Id and ties each filter to one department station, whose Filters
 * collection lists them.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class FilterConfiguration : IEntityTypeConfiguration<Entities.Filter>
    {
        public void Configure(EntityTypeBuilder<Entities.Filter> builder)
        {
            builder.HasKey(q => q.Id);

            // No OnDelete is set, so EF Core's default for this foreign key's nullability decides
            // what deleting a station does.
            builder
                .HasOne(q => q.DepartmentStation)
                .WithMany(q=>q.Filters)
                .HasForeignKey(q => q.DepartmentStationId);
        }
    }
}
