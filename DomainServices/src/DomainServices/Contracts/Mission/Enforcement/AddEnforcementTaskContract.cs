/*
 * Input for an enforcement task's text, optionally tied to an organogram area.
 */
using System.ComponentModel.DataAnnotations;
using Common.Attributes.Validation;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class AddEnforcementTaskContract
    {
        public Guid? Id { get; set; }
        public DateTime? DateCreated { get; set; }
        public Guid? OrganogramAreaId { get; set; }  

        [TranslatedRequired]
        public string Task { get; set; }
    
        /// <summary>
        /// Maps the entity's Text to Task and keeps its Id, DateCreated and area, so the contract
        /// names the stored task.
        /// </summary>
        public static AddEnforcementTaskContract FromEntity(EnforcementTask entity)
        {
            return new AddEnforcementTaskContract()
            {            
                Id = entity.Id,
                Task = entity.Text,
                DateCreated = entity.DateCreated,
                OrganogramAreaId = entity.OrganogramAreaId
            };
        }
    }
}
