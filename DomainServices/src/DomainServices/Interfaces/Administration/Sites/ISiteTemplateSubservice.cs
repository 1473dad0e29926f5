using DomainModel.Entitites;

namespace DomainServices.Interfaces.Administration.Sites;

/// <summary>
/// Template subservice for sites
/// </summary>
internal interface ISiteTemplateSubservice
{
    /// <summary>
    /// Copies the configuration from the template site to the target site. 
    /// </summary>
    /// <param name="templateSiteId">Site from which we're copying the configurations</param>
    /// <param name="targetSiteId">Site to which we're copying the configurations</param>
    Task CopyFromTemplate(Guid templateSiteId, Guid targetSiteId);
}
