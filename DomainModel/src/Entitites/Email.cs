/*
 * Holds one mail account's settings: inbound server, port, user and password; outbound SMTP
 * server, port, user and password; footer text; secure socket options; and an optional department.
 * Ports are kept as strings, and the two sync attributes mark it for both simple and
 * administrative entity sync.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Enums;

namespace DomainModel.Entitites
{
  [SimpleEntitySync]
  [AdministrativeEntitySync]
  [Table("Email")]
  public class Email : SitedEntity, IEntity
  {
    public string EmailAddress { get; set; }

    public string SenderIdentification { get; set; }

    public EEmailConfigurationType EmailConfigurationType { get; set; }

    /// <summary>
    /// JSON string for strongly typed properties
    /// </summary>
    public string ConfigurationProps { get; set; }

    #region Email in
    public string InboxServer { get; set; }
    public string InboxServerPort { get; set; }
    public string InboxUser { get; set; }
    public string InboxPassword { get; set; }

    public string InboxPasswordSalt { get; set; }
    #endregion

    #region Email out
    public string SMTPServer { get; set; }
    public string SMTPServerPort { get; set; }
    public string SMTPUser { get; set; }
    public string SMTPPassword { get; set; }

    public string SMTPPasswordSalt { get; set; }
    #endregion

    #region Footer
    public string FooterText { get; set; } = null;

    public string FooterOrganization { get; set; } = null;
    #endregion

    #region Server Subscription
    /// <summary>
    /// Secure socket options are set separately for inbox and SMTP, so each direction can use a
    /// different mode.
    /// </summary>
    public EmailSecureSocketOptionEnum InboxSecureSocketOption { get; set; }
    public EmailSecureSocketOptionEnum SMTPSecureSocketOption { get; set; }
    public EmailInServerTypeEnum InboxServerType { get; set; }
    #endregion

    /// <summary>
    /// No navigation property goes with DepartmentId, so the department has to be loaded by its id
    /// elsewhere.
    /// </summary>
    public Guid? DepartmentId { get; set; }
  }
}
