/*
 * Clones organogram components for a cloned entity according to a clone type, optionally placing
 * them under a parent id.
 */
using Common.Enums;
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Organogram;

public interface IOrganogramComponentTemplateSubservice
{
    Task DoCloning(ClonedEntityDto clonedEntityDto, CloneTypeEnum cloneType, Guid? parentId = null);
}
