/*
 * Defines the EF Core model for message attachments: one unique index on MessageId and ExternalId.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MessageAttachmentConfiguration : IEntityTypeConfiguration<MessageAttachment>
    {
        public void Configure(EntityTypeBuilder<MessageAttachment> builder)
        {
            // The filter leaves rows with an empty or null ExternalId out of the index, so only
            // non-empty external ids must be unique per message.
            builder.HasIndex(x => new { x.MessageId, x.ExternalId }).HasFilter("\"ExternalId\" <> ''").IsUnique();
        }
    }
}
