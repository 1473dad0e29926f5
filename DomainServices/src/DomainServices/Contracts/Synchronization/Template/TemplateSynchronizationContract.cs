/*
 * Pairs an AddTemplateSimpleContract with the ClonedEntityDto that describes the template entity;
 * both are settable.
 */
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Templates;

namespace DomainServices.Contracts.Synchronization.Template
{
    public class TemplateSynchronizationContract
    {
        public AddTemplateSimpleContract Contract { get; set; }
        public ClonedEntityDto TemplateEntityInfo { get; set; }
    }
}
