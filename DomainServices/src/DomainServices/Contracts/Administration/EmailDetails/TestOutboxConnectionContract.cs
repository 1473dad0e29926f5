/*
 * Adds a required sender address, checked for email address format, to the connection test input.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Administration.EmailDetails
{
    public class TestOutboxConnectionContract : TestConnectionContract
    {
        [Required]
        [EmailAddress]
        public string EmailAddress { get; set; }
    }
}
