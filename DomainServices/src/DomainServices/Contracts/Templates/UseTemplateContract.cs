/*
 * Carries the template and mission Guids, both marked TranslatedRequired, and an optional parent
 * Guid that stays null when unset.
 */
using System;

namespace DomainServices.Contracts.Templates
{
    public class UseTemplateContract
    {
        [global::Common.Attributes.Validation.TranslatedRequired]
        public Guid TemplateId { get; set; }
        [global::Common.Attributes.Validation.TranslatedRequired]
        public Guid MissionId { get; set; }

        public Guid? ParentId { get; set; }
    }
}
