/*
 * Keeps landmark objects whose City equals one of the requested cities, as a whole-value match
 * rather than a substring search. A missing or empty list makes the filter not applicable.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement;

public class LandmarkObjectCitiesFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract)
    {
        return searchContract.Filters?.Cities?.Any() == true;
    }

    protected override IQueryable<LandmarkObject> ApplyInternal(IQueryable<LandmarkObject> entitySet,
        GetLandmarkObjectSearchContract searchContract)
    {
        return entitySet.Where(m => searchContract.Filters.Cities.Contains(m.City));
    }

    #endregion
}
