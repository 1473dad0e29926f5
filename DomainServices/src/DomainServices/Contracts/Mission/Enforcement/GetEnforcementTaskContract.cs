/*
 * Read model of an enforcement task, copied from the entity with its DateCreated exposed as
 * DateAdded; the area and other entity fields are not copied.
 */
using DomainModel.Entitites;
using DomainModel.Common.Entities.Abstractions;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementTaskContract
    {
        public Guid Id { get; set; }
        public string Text { get; set; }   
        public DateTime DateAdded { get; set; }  

        public GetEnforcementTaskContract(EnforcementTask enforcementTask)
        {
            Id = enforcementTask.Id;
            Text = enforcementTask.Text;
            DateAdded = enforcementTask.DateCreated;
        }
    }
}
