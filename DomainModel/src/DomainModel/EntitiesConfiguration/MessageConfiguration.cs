/*
 * Configures Message: one-to-one links to sender and receiver, a parent message link, lookup and
 * covering indexes, a unique external key per site and mission, and two check constraints that tie
 * CrmTaskId and Priority to the category.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using MessageCategoryEnum = Common.Enums.EntityEnums.MessageCategoryEnum;

namespace DomainModel.EntitiesConfiguration;

public class MessageConfiguration : IEntityTypeConfiguration<Message>
{
  public void Configure(EntityTypeBuilder<Message> builder)
  {
    // Restrict means deleting a sender or receiver row fails while a message still points at it,
    // instead of cascading.
    builder.HasOne(m => m.Sender)
      .WithOne(ms => ms.Message)
      .HasForeignKey<Message>(m => m.SenderId)
      .OnDelete(DeleteBehavior.Restrict);

    builder.HasOne(m => m.Receiver)
      .WithOne(mr => mr.Message)
      .HasForeignKey<Message>(m => m.ReceiverId)
      .OnDelete(DeleteBehavior.Restrict);

    builder.HasOne(c => c.ParentMessage)
      .WithMany()
      .HasForeignKey(c => c.ParentMessageId)
      .OnDelete(DeleteBehavior.Restrict);

    builder.HasIndex(msg => new { msg.MessageGroupKey });
    builder.HasIndex(msg => new { msg.ParentMessageId });
    builder.HasIndex(msg => new { msg.Category });
    builder.HasIndex(msg => new { msg.MessageGroupKey, msg.ParentMessageId, msg.Category });

    // Rows with an empty or null ExternalId fall outside the filter, so any number of them may
    // share SiteId and MissionId.
    builder.HasIndex(x => new { x.SiteId, x.ExternalId, x.MissionId })
      .IsUnique()
      .HasFilter("ExternalId != ''");

    SqlServerIndexBuilderExtensions.IncludeProperties(builder.HasIndex(msg => new { msg.MissionId }),
      n => new { n.DateCreated, n.Category, n.GlobalNumber });

    SqlServerIndexBuilderExtensions.IncludeProperties(builder.HasIndex(msg => new { msg.Status, msg.DateReminder }),
      n => new { n.ReceiverId, n.CrmTaskId });

    builder.ToTable(table =>
    {
      // A CrmTask message must carry a CrmTaskId and every other category must leave it null; the
      // second constraint reverses this for Priority, which only non-CrmTask messages may set and
      // must set.
      table.HasCheckConstraint(
        "CHK_Message_CrmTaskId",
        $"([Category] = {(int)MessageCategoryEnum.CrmTask} AND [CrmTaskId] IS NOT NULL) OR ([Category] <> {(int)MessageCategoryEnum.CrmTask} AND [CrmTaskId] IS NULL)");

      table.HasCheckConstraint(
        "CHK_Message_Priority",
        $"([Category] = {(int)MessageCategoryEnum.CrmTask} AND [Priority] IS NULL) OR ([Category] <> {(int)MessageCategoryEnum.CrmTask} AND [Priority] IS NOT NULL)");
    });
  }
}
