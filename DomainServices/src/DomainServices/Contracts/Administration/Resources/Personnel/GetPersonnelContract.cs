/*
 * Flattens a Personnel entity into a read contract with seven settable properties. Its only
 * constructor copies them one to one, so every instance starts from an entity.
 */
using Common.Enums.EntityEnums;

using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources.Personnel
{
    public class GetPersonnelContract
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
        public Guid ResourceTypeId { get; set; }
        public bool HasScba { get; set; }
        public Guid? SymbolId { get; set; }

        /// <summary>
        /// Reads each field straight off personnel with no null checks, so a null argument fails on
        /// the first access. SymbolId stays null when the entity has none.
        /// </summary>
        public GetPersonnelContract(DomainModel.Entitites.Personnel personnel)
        {
            this.Id = personnel.Id;
            this.FirstName = personnel.FirstName;
            this.LastName = personnel.LastName;
            ServiceType = personnel.ServiceType;
            ResourceTypeId = personnel.ResourceTypeId;
            HasScba = personnel.HasScba;
            SymbolId = personnel.SymbolId;
        }
    }
}
