using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

/// <summary>
/// Entity representing a license activation stored in the local database.
/// Contains the license and activation XML data.
/// </summary>
[Table("LicenseActivation")]
public class LicenseActivation : IEntity
{
    /// <summary>
    /// Matches the IEntity shape without inheriting SitedEntity, so activations carry no site id.
    /// The two XML strings are stored as given and never parsed here.
    /// </summary>
    public Guid Id { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }
    
    /// <summary>
    /// The raw license XML string.
    /// </summary>
    public string LicenseXml { get; set; }
    
    /// <summary>
    /// The raw activation XML string.
    /// </summary>
    public string ActivationXml { get; set; }
}
