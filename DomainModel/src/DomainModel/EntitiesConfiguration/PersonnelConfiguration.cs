/*
 * A unique index stops two Personnel rows from having the same first name, last name, service type
 * and site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class PersonnelConfiguration : IEntityTypeConfiguration<Personnel>
{
    public void Configure(EntityTypeBuilder<Personnel> builder)
    {
        builder.HasIndex(e => new { e.FirstName, e.LastName, e.ServiceType, e.SiteId })
               .IsUnique();
    }
}
