/*
 * Adds a database check that each receiver group member carries an Email, a RoleId, or both; a row
 * with neither is rejected on insert or update.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MessageReceiverGroupMemberConfiguration : IEntityTypeConfiguration<MessageReceiverGroupMember>
    {
        public void Configure(EntityTypeBuilder<MessageReceiverGroupMember> builder)
        {
            builder.HasCheckConstraint("CHK_MessageReceiverGroupMember_NonEmpty", @"""Email"" IS NOT NULL OR ""RoleId"" IS NOT NULL");
        }
    }
}
