/*
 * Presents a stored email configuration for display: address and sender details, inbox and SMTP
 * server details, footer, secure socket options, configuration type and its properties. When email
 * is null, the mapping constructor leaves every property null or default, even if a footer setting
 * is passed.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Settings.Sites.Types;
using Enums;

namespace DomainServices.Contracts.Administration.EmailDetails
{
    public class GetEmailContract
    {
        public Guid? Id { get; set; }

        public EmailAddressDetailsContract AddressDetails { get; set; }

        public InboxDetailsContract InboxDetails { get; set; }

        public SMTPDetailsContract SMTPDetails { get; set; }

        public List<EnumContract<EmailSecureSocketOptionEnum>> SecureSocketOptions { get; set; }

        public FooterContract Footer { get; set; }

        public EEmailConfigurationType EmailConfigurationType { get; set; }

        public string ConfigurationProps { get; set; }

        #region Methods

        public GetEmailContract()
        {
        }

        public GetEmailContract(Email email, EmailFooterSetting footer = null)
        {
            if (email != null)
            {
                Id = email.Id;

                // Only server, port, user and socket settings go into the details contracts; no
                // password is copied.
                AddressDetails = new EmailAddressDetailsContract(email.EmailAddress, email.SenderIdentification);

                EmailConfigurationType = email.EmailConfigurationType;
                ConfigurationProps = email.ConfigurationProps;

                InboxDetails = new InboxDetailsContract(email.InboxServer, email.InboxServerPort, email.InboxUser, email.InboxSecureSocketOption, email.InboxServerType);
                SMTPDetails = new SMTPDetailsContract(email.SMTPServer, email.SMTPServerPort, email.SMTPUser, email.SMTPSecureSocketOption);
                // The full list of secure socket options is attached only when an email exists.
                SecureSocketOptions = EnumHelper.GetEnumContractList<EmailSecureSocketOptionEnum>();
                // Each footer part falls back separately: a footer setting with Text set but
                // Organization null takes Organization from the email.
                Footer = new FooterContract(footer?.Text ?? email.FooterText, footer?.Organization ?? email.FooterOrganization);
            }
        }

        #endregion
    }
}
