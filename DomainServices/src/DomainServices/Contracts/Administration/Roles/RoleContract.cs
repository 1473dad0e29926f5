/*
 * Copies a Role entity's descriptive text, deactivation flag, mail settings, default resource
 * service, session threshold and color into a flat contract.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Roles;

public class RoleContract
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? ShortDescription { get; set; }
    public string? Description { get; set; }


    public string? OutboxEmail { get; set; }

    public bool Deactivated { get; set; }

    public string? DorbevexId { get; set; }
    public string? InboxEmail { get; set; }
    public string? EmailServer { get; set; }
    public string? EmailServerPort { get; set; }
    public string? EmailUser { get; set; }
    public EmailSecureSocketOptionEnum EmailSecureSocketOption { get; set; }

    public EmailInServerTypeEnum? EmailServerType { get; set; }

    public ResourceServicesEnum? DefaultResourceService { get; set; }
    public BasicColorEnumContract? Color { get; set; }

    public int? SessionExpirationThresholdInSeconds { get; set; }

    /// <summary>
    /// This constructor is the only one, and it reads role directly, so passing null throws
    /// NullReferenceException on the first property access.
    /// </summary>
    public RoleContract(Role role)
    {
        Id = role.Id;
        Name = role.Name;
        ShortDescription = role.ShortDescription;
        Description = role.Description;
        Deactivated = role.Deactivated;
        OutboxEmail = role.OutboxEmail;
        InboxEmail = role.InboxEmail;
        EmailServer = role.EmailServer;
        EmailServerPort = role.EmailServerPort;
        EmailUser = role.EmailUser;
        EmailSecureSocketOption = role.EmailSecureSocketOption;
        EmailServerType = role.EmailServerType;
        DorbevexId = role.DorbevexId;
        DefaultResourceService = role.DefaultResourceService;
        SessionExpirationThresholdInSeconds = role.SessionExpirationThresholdInSeconds;
        // A color is wrapped in BasicColorEnumContract only when the role has one; an unset color
        // stays null rather than mapping to any enum value.
        Color = role.Color.HasValue ? new BasicColorEnumContract(role.Color.Value) : null;
    }
}
