/*
 * Keeps landmark objects whose PostCode exactly equals one of the requested post codes, as opposed
 * to the substring match used by the search-text filter. A missing or empty list makes the filter
 * not applicable.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement;

public class LandmarkObjectPostCodesFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract)
    {
        return searchContract.Filters?.PostCodes?.Any() == true;
    }

    protected override IQueryable<LandmarkObject> ApplyInternal(IQueryable<LandmarkObject> entitySet,
        GetLandmarkObjectSearchContract searchContract)
    {
        return entitySet.Where(m => searchContract.Filters.PostCodes.Contains(m.PostCode));
    }

    #endregion
}
