/*
 * Configures the Message table: its links to sender, receiver and parent message, its lookup
 * indexes, and two check constraints on CRM task messages.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MessageConfiguration : IEntityTypeConfiguration<Message>
    {
        public void Configure(EntityTypeBuilder<Message> builder)
        {
            // One-to-one with the foreign key on Message, so each sender row serves at most one
            // message; Restrict makes the database refuse to delete a sender that a message still
            // references.
            builder.HasOne(m => m.Sender)
                .WithOne(ms => ms.Message)
                .HasForeignKey<Message>(m => m.SenderId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(m => m.Receiver)
                .WithOne(mr => mr.Message)
                .HasForeignKey<Message>(m => m.ReceiverId)
                .OnDelete(DeleteBehavior.Restrict);

            // Self-reference with no inverse collection: many replies may point at one parent, and
            // a parent with replies cannot be deleted.
            builder.HasOne(c => c.ParentMessage)
                .WithMany()
                .HasForeignKey(c => c.ParentMessageId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasIndex(msg => new { msg.MessageGroupKey });
            builder.HasIndex(msg => new { msg.ParentMessageId });
            builder.HasIndex(msg => new { msg.Category });
            builder.HasIndex(msg => new { msg.MessageGroupKey, msg.ParentMessageId, msg.Category });

            // External ids are unique per site and mission; empty ones are skipped by the filter.
            builder.HasIndex(x => new { x.SiteId, x.ExternalId, x.MissionId }).HasFilter("\"ExternalId\" <> ''").IsUnique();
            builder.HasIndex(msg => msg.MissionId);
            builder.HasIndex(msg => new { msg.Status, msg.DateReminder });


            builder.ToTable((tb) =>
            {
                // The enum's integer value is written into the SQL, so changing its number needs a
                // new migration; a CrmTask message must have CrmTaskId, and every other category
                // must leave it null.
                tb.HasCheckConstraint("CHK_Message_CrmTaskId", $"(\"Category\" = {(int)MessageCategoryEnum.CrmTask} AND \"CrmTaskId\" IS NOT NULL) OR (\"Category\" <> {(int)MessageCategoryEnum.CrmTask} AND \"CrmTaskId\" IS NULL)");
                // Mirrors the rule above for Priority: a CrmTask message has no Priority, while
                // any other message must have one.
                tb.HasCheckConstraint("CHK_Message_Priority", $"(\"Category\" = {(int)MessageCategoryEnum.CrmTask} AND \"Priority\" IS NULL) OR (\"Category\" <> {(int)MessageCategoryEnum.CrmTask} AND \"Priority\" IS NOT NULL)");
            });
        }
    }
}
