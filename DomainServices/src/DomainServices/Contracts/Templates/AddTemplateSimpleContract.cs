/*
 * Carries a mission Guid and a template name, both marked with the TranslatedRequired validation
 * attribute.
 */
using System;

namespace DomainServices.Contracts.Templates
{
    public class AddTemplateSimpleContract
    {
        [global::Common.Attributes.Validation.TranslatedRequired]
        public Guid MissionId { get; set; }
        [global::Common.Attributes.Validation.TranslatedRequired]
        public string TemplateName { get; set; }

    }
}
