/*
 * Extends GetTemplateContract with an IsUsed flag and fixes the category to OrganogramTemplate, so
 * callers cannot pass a category of their own.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Templates
{
    public class GetOrganogramTemplateContract : GetTemplateContract
    {
        public bool IsUsed { get; set; }

        /// <summary>
        /// isUsed defaults to false when omitted.
        /// </summary>
        public GetOrganogramTemplateContract(Guid id, string name, string author, DateTime dateCreated, DateTime dateModified, bool isUsed = false) :
            base(id, name, author, MissionCategoryEnum.OrganogramTemplate, dateCreated, dateModified)
        {
            this.IsUsed = isUsed;
        }
    }
}
