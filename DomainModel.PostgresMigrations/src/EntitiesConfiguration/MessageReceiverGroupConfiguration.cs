/*
 * Makes a receiver group's Name unique within its SiteId, so different sites may reuse the same
 * name.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MessageReceiverGroupConfiguration : IEntityTypeConfiguration<MessageReceiverGroup>
    {
        public void Configure(EntityTypeBuilder<MessageReceiverGroup> builder)
        {
            builder.HasIndex(m => new { m.Name, m.SiteId }).IsUnique();
        }
    }
}
