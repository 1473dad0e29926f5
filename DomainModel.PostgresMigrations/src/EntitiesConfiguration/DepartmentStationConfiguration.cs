/*
 * Keeps DepartmentStation names and abbreviations unique within each site, and keeps ExternalId
 * unique per site when it is set. Two different sites may each have a station with the same name,
 * but one site cannot have two.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class DepartmentStationConfiguration : IEntityTypeConfiguration<DepartmentStation>
    {
        public void Configure(EntityTypeBuilder<DepartmentStation> builder)
        {
            builder.HasIndex(m => new
            {
                m.Name,
                m.SiteId
            }).IsUnique(true);


            builder.HasIndex(m => new
            {
                m.Abbreviation,
                m.SiteId
            })
           .IsUnique(true);

             
            // Rows with an empty or null ExternalId fall outside this filtered index, so they
            // never collide with each other.
            builder.HasIndex(x =>
                new
                {
                    x.SiteId,
                    x.ExternalId
                }).IsUnique().HasFilter("\"ExternalId\" <> ''");
        }
    }
}
