/*
 * Adds the inbox server type, marked required, to the connection test input.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums;

namespace DomainServices.Contracts.Administration.EmailDetails
{
    public class TestInboxConnectionContract : TestConnectionContract
    {
        [Required]
        public EmailInServerTypeEnum InboxServerType { get; set; }
    }
}
