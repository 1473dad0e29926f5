/*
 * Base input for testing an email server connection: host, integer port, user, secure socket
 * option, password, a flag for whether the password changed and an optional stored email id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.EmailDetails
{
    public class TestConnectionContract
    {
        public Guid? EmailId { get; set; }

        [Required]
        public string Server { get; set; }

        [Required]
        public int Port { get; set; }

        [Required]
        public string User { get; set; }

        public EmailSecureSocketOptionEnum SecureSocketOption { get; set; }
        public string Password { get; set; }
        public bool PasswordChanged { get; set; }
    }
}
