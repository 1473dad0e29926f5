/*
 * Edit form model that reuses all of the add contract's fields and mapping, and can be built from
 * an existing entity through FillFromEntity.
 */
using DomainModel.Entitites;
namespace DomainServices.Contracts.Administration.PredefinedOrganogram
{
    public class PredefinedOrganogramEditContract : PredefinedOrganogramAddContract
    {
        public PredefinedOrganogramEditContract()
        {
        }

        public PredefinedOrganogramEditContract(OrganogramAbbreviation organogramAbbreviation)
        {
            this.FillFromEntity(organogramAbbreviation);
        }
    }
}
