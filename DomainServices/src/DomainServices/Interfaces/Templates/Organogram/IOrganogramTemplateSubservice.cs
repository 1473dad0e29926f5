/*
 * Organogram template operations: creating a template from a mission organogram, applying a
 * template under an optional parent id, and validating a template's departments. Both clone calls
 * take cloned-entity data and a clone configuration.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Organogram;

public interface IOrganogramTemplateSubservice
{
    Task UseTemplate(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfigurationDto, Guid? parentId);

    /// <summary>
    /// Clones mission organogram as organogram template.
    /// </summary>
    /// <param name="cloneConfigurationDto">Cloning settings.</param>
    Task CreateTemplate(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfigurationDto);

    /// <summary>
    /// Returns a plain bool for the given template id, so the caller learns only whether its
    /// departments pass, not which ones fail.
    /// </summary>
    Task<bool> ValidateTemplateDepartments(Guid templateId);
}
