/*
 * Gives InboxServerType a database default of POP3, which applies when a row is inserted without a
 * value for that column.
 */
using Common.Enums;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class EmailConfiguration : IEntityTypeConfiguration<Email>
    {
        public void Configure(EntityTypeBuilder<Email> builder)
        {
            builder.Property(p => p.InboxServerType).HasDefaultValue(EmailInServerTypeEnum.POP3);
        }
    }
}
