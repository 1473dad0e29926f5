/*
 * Narrows a landmark object query to objects whose StreetAndNumberOrPoi equals one of the
 * requested addresses. When Filters or the address list is null or empty, the filter reports that
 * it cannot apply, so the query passes through unchanged instead of returning nothing.
 */
using System.Linq;
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement
{
    public class LandmarkObjectAddressFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
    {
        protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract) =>
            searchContract.Filters?.Addresses?.Any() == true;

        protected override IQueryable<LandmarkObject> ApplyInternal(
            IQueryable<LandmarkObject> entitySet,
            GetLandmarkObjectSearchContract searchContract) =>
            entitySet.Where(m => 
                searchContract.Filters.Addresses.Contains(m.StreetAndNumberOrPoi)
            );
    }
}
