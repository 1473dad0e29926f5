/*
 * Declares that one person can appear only once per name, service type and site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class PersonnelConfiguration : IEntityTypeConfiguration<Personnel>
{
    public void Configure(EntityTypeBuilder<Personnel> builder)
    {
        // In PostgreSQL, rows with a null in any of these columns do not conflict with each other
        // by default.
        builder.HasIndex(e => new { e.FirstName, e.LastName, e.ServiceType, e.SiteId }).IsUnique();
    }
}
