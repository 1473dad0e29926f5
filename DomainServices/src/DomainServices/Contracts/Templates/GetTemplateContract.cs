/*
 * Describes a template by id, name, author, mission category, creation time and modification time,
 * all settable after construction.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Templates
{
    public class GetTemplateContract
    {
        public string Name { get; set; }

        public Guid Id { get; set; }

        public string Author { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public MissionCategoryEnum MissionCategory { get; set; }

        /// <summary>
        /// The parameter order (id, name, author, category, dateCreated, dateModified) differs from
        /// the property order. GetOrganogramTemplateContract calls this constructor positionally
        /// with OrganogramTemplate as the category, so reordering the parameters would break that
        /// call.
        /// </summary>
        public GetTemplateContract(Guid id, string name, string author, MissionCategoryEnum category, DateTime dateCreated, DateTime dateModified)
        {
            this.Id = id;
            this.Name = name;
            this.Author = author;
            this.MissionCategory = category;
            this.DateCreated = dateCreated;
            this.DateModified = dateModified;
        }
    }
}
