/*
 * A template name must be unique within its service type and site, and the same name may appear
 * under another service type.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class ResourceGroupTemplateConfiguration : IEntityTypeConfiguration<ResourceGroupTemplate>
    {
        public void Configure(EntityTypeBuilder<ResourceGroupTemplate> builder)
        {
            builder.HasIndex(r => new { r.ServiceType, r.Name, r.SiteId }).IsUnique();
        }
    }
}
