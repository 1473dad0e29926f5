/*
 * Makes Id the filter's primary key and links each filter to a department station, which lists it
 * in its Filters collection.
 */
using Entities;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class FilterConfiguration : IEntityTypeConfiguration<Filter>
{
    public void Configure(EntityTypeBuilder<Filter> builder)
    {
        builder
            .HasKey(q => q.Id);
        builder
            .HasOne(q => q.DepartmentStation)
            .WithMany(q => q.Filters)
            .HasForeignKey(q => q.DepartmentStationId);

    }
}
