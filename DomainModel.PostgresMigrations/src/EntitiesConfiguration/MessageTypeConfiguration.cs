/*
 * Makes a message type's ExternalId unique within its site whenever the id is not empty.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MessageTypeConfiguration : IEntityTypeConfiguration<MessageType>
    {
        public void Configure(EntityTypeBuilder<MessageType> builder)
        {
            builder.HasIndex(x => new { x.SiteId, x.ExternalId }).HasFilter("\"ExternalId\" <> ''").IsUnique();
        }
    }
}
